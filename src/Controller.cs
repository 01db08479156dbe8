/*
 * Sets up a level scene from the stored "level" preference and runs its countdown, pause menu and
 * scene-change buttons. Start activates Levels[level-1], picks the countdown seconds, shows the
 * two rccCanves children and resets shared GameManager flags. Update counts down and shows mm:ss.
 * Only on levels 9 and 10, once the count drops below 1, it stops time, hides the controls and
 * shows an ad. Pause and Resume switch Time.timeScale, global audio, the pause popup and the
 * controls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Controller : MonoBehaviour {


    public GameObject[] Levels;
    public GameObject PausPopUp;
	public GameObject rccCanves;
	public GameObject TimeOver;
	public GameObject TimeAndPause;
    public GameObject Timer;
    public tk2dTextMesh time;
    
    bool addrun;
    int camcount;
    /// <summary>
    /// Levels 1 and 2, or any stored value outside 1 to 12, keep this default of 300 seconds.
    /// </summary>
    float count = 300;
		// Use this for initialization
		void Start ()
		{
			addrun = false;
        	GameManager.Instance.firsttime = true;
			GameManager.Instance.LevelUp = false;
			// This class shows and hides the two canvas children by scaling them to one or zero
			// rather than deactivating them. Pause and the time-over branch scale them to zero.
			rccCanves.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
			rccCanves.transform.GetChild (1).GetComponent<RectTransform> ().localScale = Vector3.one;
			AudioListener.pause = false;
        	GameManager.Instance.crashed = false;
       		 // Levels needs at least 12 entries. A stored level outside 1 to 12 activates no level
       		 // object.
       		 if(PlayerPrefs.GetInt("level")==1)
        	{
         	 	Levels[0].SetActive(true);
        	}
        	else if(PlayerPrefs.GetInt("level")==2)
        	{
         		 Levels[1].SetActive(true);
        	}
        	else if(PlayerPrefs.GetInt("level")==3)
        	{
			 	Levels[2].SetActive(true);
				count = 220;
        	}
        	else if(PlayerPrefs.GetInt("level")==4)
        	{
				Levels[3].SetActive(true);
				count = 150;
        	}
			else if(PlayerPrefs.GetInt("level")==5)
        	{
				count = 110;
				Levels[4].SetActive(true);
        	}
			else if(PlayerPrefs.GetInt("level")==6)
        	{
				count = 220;
				Levels[5].SetActive(true);
        	}
			else if(PlayerPrefs.GetInt("level")==7)
        	{
				count = 200;
				Levels[6].SetActive(true);
        	}
			else if(PlayerPrefs.GetInt("level")==8)
        	{
				count = 150;
				Levels[7].SetActive(true);
				
        	}
			else if(PlayerPrefs.GetInt("level")==9)
        	{
				count = 80;
				Levels[8].SetActive(true);
				// Only levels 9 and 10 turn on the Timer object, matching the time-over check in
				// Update.
				Timer.SetActive(true);
        	}
			else if(PlayerPrefs.GetInt("level")==10)
        	{
				count = 150;
				Levels[9].SetActive(true);
				Timer.SetActive(true);
        	}
			else if(PlayerPrefs.GetInt("level")==11)
        	{
				count = 200;
				Levels[10].SetActive(true);
        	}
			else if(PlayerPrefs.GetInt("level")==12)
        	{
				count = 200;
				Levels[11].SetActive(true);
        	}
			TsAdsManager.HideAdmob ();
			TsAdsManager.InitializeAdmobInterstitial ();
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		
		// The count drops on every level, even where no timeout follows. While timeScale is 0,
		// deltaTime is 0, so the count holds during pause.
		count -= Time.deltaTime ;
		// Example: count 125.4 gives minutes 2 and seconds 5, shown as "02:05".
		float minutes = Mathf.FloorToInt(count / 60);
		float seconds = Mathf.FloorToInt(count % 60);
		time.text = string.Format("{0:00}:{1:00}",minutes,seconds);
			if (PlayerPrefs.GetInt ("level") == 9 || PlayerPrefs.GetInt ("level") == 10) {
				if (count < 1) {
					Time.timeScale = 0;
					TimeOver.SetActive (true);
					rccCanves.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
					rccCanves.transform.GetChild(1).GetComponent<RectTransform>().localScale = Vector3.zero;
					TimeAndPause.SetActive (false);
					AudioListener.pause = true;
					// This branch runs every frame once time is over, so addrun limits the ad to a
					// single showing.
					if (!addrun) {
						TsAdsManager.ShowUnityAd ();
						addrun = true;
					}
				}
			}
		}
	
	
		public void RePlay()
		{
			// Time.timeScale is global and survives scene loads, so it must be set back to 1
			// before loading scene index 2.
			Time.timeScale = 1;
			Application.LoadLevel(2);
		}
		public void Pause()
		{
			TimeAndPause.SetActive(false);
			AudioListener.pause = true;
			PausPopUp.SetActive(true);
			rccCanves.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.zero;
			rccCanves.transform.GetChild(1).GetComponent<RectTransform>().localScale = Vector3.zero;
			Time.timeScale = 0;
		}
		public void Resume()
		{
			Time.timeScale = 1;
			AudioListener.pause = false;
			PausPopUp.SetActive(false);
			rccCanves.transform.GetChild(0).GetComponent<RectTransform>().localScale = Vector3.one;
			rccCanves.transform.GetChild(1).GetComponent<RectTransform>().localScale = Vector3.one;
			TimeAndPause.SetActive(true);
		}
	
	
		public void Menu()
		{
			Time.timeScale = 1;
			// The ad calls below still run, since Application.LoadLevel does not stop the current
			// method.
			Application.LoadLevel(0);
			TsAdsManager.VisibleAdmob();
			TsAdsManager.ShowAdmobInterstitial ();
		}
		
		public void NextLevel()
		{
			Time.timeScale = 1;
			TsAdsManager.VisibleAdmob();
			Application.LoadLevel(1);
			// GameManager is a plain static singleton, so this flag outlives the load of scene
			// index 1.
			GameManager.Instance.NextLevel = true;
		}
		
}
