/*
 * Keeps game-wide state in one lazily created object. It is a plain C# class, not a MonoBehaviour,
 * so its fields survive scene loads. The private constructor forces every use through Instance.
 * All fields are public and mutable. Controller resets firsttime, LevelUp and crashed at each
 * level start and sets NextLevel before leaving a level.
 */
using UnityEngine;

public class GameManager {

	public Vector3 v_LastPosition = Vector3.zero;
	public Vector3 v_CurrentPosition = Vector3.zero;

	public int i_TruckNo = 1;

    public int i_TruckColorNo = 3;
    public int i_SelectedCar = 1;
    public int i_SelectedColor = 1;
    public int i_SelectedTyre = 1;
    /// <summary>
    /// Of these four, only stop1 and lvl10stop1 start true. An initializer in a declaration list
    /// applies only to its own variable, so the others default to false.
    /// </summary>
    public bool b_FirstTimeGame,stop1=true,lvl10stop1=true,b_IsFirstTime;
    public bool b_ratingDialogShown;
    public string s_DialogObjectName = string.Empty;
    public bool b_OneDirtDone, b_TwoDirtDone, b_ThreeDirtDone, b_FourDirtDone, b_FiveDirtDone, b_SixDirtDone, b_DirstCompleted;

    public bool b_SecondTyreDone, b_ThirdTyreDone, b_FirstTyreDone, b_AllTyreDone;

    public bool b_SoapFirstPos, b_SoapCompleted, b_SoapUpdateStopper;
    public bool b_WaterShowerDone, b_WaterShowerFirst, b_WaterCompleted;
	public bool b_TowelDone,b_TowelCompleted;
    public bool b_ShinerDone, b_ShinerCompleted;
	public bool b_CrackFirstDone,b_CrackSecondDone,b_AllCrackDone;

    public int i_SelectedSticker, i_SelectedAddon, i_SelectedLight, i_SelectedSmiley, i_SelectedBg;
    public float f_StickerX, f_StickerY, f_SmileyX, f_SmileyY, f_AddonX, f_AddonY;
    public float f_SoapDummyValue, f_ShowerDummyValue;

    public bool b_IsTimeEnable;

    public int CarToSelect = 1;

	private static GameManager instance;
    public bool b_ExitDialogEnable;

    public GameObject HandObject;
    public bool b_BtnEnabled;
    public int count,count_Dig, count_Dumper,count_Roller;

    public bool isCarrotEnabled;

    private GameManager()
    {
    }

	public static GameManager Instance
	{
		get{
			// The first access creates the object, and every later access returns that same one.
			if(instance == null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}
	
    public bool FadeProcess;
    
    
    public bool LevelCompleteDone;
    
    public float time;
    public bool finish;
    public bool crashed;
    public float healthbar;
    public bool firsttime;
    public int BusToPlay;
    public bool NextLevel;
	public bool MovLeft;
	public bool MovRight;
	public bool LevelUp;
}
