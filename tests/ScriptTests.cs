/*
 * Checks the level scripts against the engine classes under stubs. Each test builds only the
 * objects a script reads, plays frames with PlayerLoop.Frame or Play, and asserts on scales,
 * texts, angles, flags and the static engine state. A behaviour's Start only runs inside a frame,
 * so most tests play a frame before they act. Static state that the constructor does not reset
 * carries from one test to the next, so each test sets what it reads.
 */
using System;
using System.Linq;
using CnControls;
using Invector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: these tests run one at a time, each from an empty scene.
public class ScriptTests {
    /// <summary>
    /// Only the scene, timeScale and AudioListener.pause are reset. Time.time, PlayerPrefs, the
    /// input axes, Cursor.visible, SceneManager.lastLoaded and GameManager.Instance keep their
    /// values from earlier tests.
    /// </summary>
    public ScriptTests() {
        PlayerLoop.Clear();
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    /// <summary>
    /// The frame count is rounded, so Play(1.4f, 0.05f) plays 28 frames and Play(1.1f) plays 55
    /// frames of 0.02 s. Play(3, 1) plays three 1-second frames.
    /// </summary>
    static void Play(float seconds, float frame = 0.02f) {
        for (int i = 0; i < Math.Round(seconds / frame); i++) {
            PlayerLoop.Frame(frame);
        }
    }

    /// <summary>
    /// Every object is named "object", so copies made by Instantiate are named "object(Clone)". The
    /// shooting test counts those copies.
    /// </summary>
    static GameObject Make(bool active = true) {
        var g = new GameObject("object");
        g.SetActive(active);
        return g;
    }

    static GameObject Ui() {
        var g = Make();
        g.AddComponent<RectTransform>();
        return g;
    }

    /// <summary>
    /// Wires a Controller the way LevelScene does, but with unnamed objects and without playing a
    /// frame. The Levels array holds 12 inactive objects, and the stored level must be set before
    /// the first frame.
    /// </summary>
    static Controller Level(int level) {
        PlayerPrefs.SetInt("level", level);
        var c = Make().AddComponent<Controller>();
        c.Levels = Enumerable.Range(0, 12).Select(_ => Make(false)).ToArray();
        c.PausPopUp = Make(false);
        c.TimeOver = Make(false);
        c.Timer = Make(false);
        c.TimeAndPause = Make();
        c.rccCanves = Make();
        Ui().transform.SetParent(c.rccCanves.transform);
        Ui().transform.SetParent(c.rccCanves.transform);
        c.time = Make().AddComponent<tk2dTextMesh>();
        return c;
    }

    // TimeAndPause, PausPopUp and TimeOver shown, the two controls' scale, AudioListener.pause, timeScale.
    static string Round(Controller c) => $"{c.TimeAndPause.activeSelf} {c.PausPopUp.activeSelf} {c.TimeOver.activeSelf} {c.rccCanves.transform.GetChild(0).localScale.x}{c.rccCanves.transform.GetChild(1).localScale.x} {AudioListener.pause} {Time.timeScale}";

    [Theory]
    [InlineData(1, "05:00", false)]
    [InlineData(2, "05:00", false)]
    [InlineData(3, "03:40", false)]
    [InlineData(5, "01:50", false)]
    [InlineData(9, "01:20", true)]
    [InlineData(10, "02:30", true)]
    public void RoundStartShowsTheLevelAndItsCount(int level, string count, bool timer) {
        var c = Level(level);
        // A zero-second frame runs Start without advancing the count. Afterwards only Levels[level
        // - 1] is active, and the count text and Timer match the row: levels 9 and 10 show the
        // Timer.
        PlayerLoop.Frame(0);
        Assert.Equal(new[] { level - 1 }, Enumerable.Range(0, 12).Where(i => c.Levels[i].activeSelf));
        Assert.Equal((count, timer), (c.time.text, c.Timer.activeSelf));
    }

    [Fact]
    public void Level1CountsDownWithoutEnding() {
        var c = Level(1);
        // A single frame of 174.6 s takes level 1's 05:00 (300 s) down to 125.4 s, shown as
        // "02:05".
        PlayerLoop.Frame(174.6f);
        Assert.Equal("02:05", c.time.text);
        // Another 200 s runs past zero, but level 1 still shows the running state and no TimeOver.
        PlayerLoop.Frame(200);
        Assert.Equal("True False False 11 False 1", Round(c));
    }

    [Fact]
    public void Level9EndsBelowOneSecondAndShowsTheAdOnce() {
        var c = Level(9);
        var output = new System.IO.StringWriter();
        // Captures what the ad methods write. The writer stays installed after the test.
        Console.SetOut(output);
        // Level 9 starts at 01:20 (80 s). After 78.5 s it is still running.
        PlayerLoop.Frame(78.5f);
        Assert.Equal(1, Time.timeScale);
        // The three 1-second frames cross zero. Once timeScale is 0, the later frames add no game
        // time, yet ShowUnityAd is written only once.
        Play(3, 1);
        Assert.Equal("00:00", c.time.text);
        Assert.Equal("False False True 00 True 0", Round(c));
        Assert.Single(output.ToString().Split('\n'), l => l.Trim() == "ShowUnityAd");
    }

    [Fact]
    public void ResumeBringsBackWhatPauseStops() {
        var c = Level(1);
        PlayerLoop.Frame(0.02f);
        c.Pause();
        // Pause hides TimeAndPause, shows PausPopUp, shrinks both controls to 0, pauses audio and
        // sets timeScale to 0. Resume restores every one of these.
        Assert.Equal("False True False 00 True 0", Round(c));
        c.Resume();
        Assert.Equal("True False False 11 False 1", Round(c));
    }

    [Theory]
    [InlineData("RePlay", 2)]
    [InlineData("Menu", 0)]
    [InlineData("NextLevel", 1)]
    public void ButtonsLoadTheirSceneAfterTheFrame(string button, int scene) {
        var c = Level(1);
        PlayerLoop.Frame(0.02f);
        c.Pause();
        GameManager.Instance.NextLevel = false;
        // Each button is called by name through reflection, from a paused game.
        typeof(Controller).GetMethod(button).Invoke(c, null);
        // The button puts timeScale back to 1 before the load happens.
        Assert.Equal(1, Time.timeScale);
        // The load only takes effect after the next frame, which returns true and clears the
        // scene. That clearing destroys the controller's object.
        Assert.True(PlayerLoop.Frame(0.02f));
        Assert.Equal((scene, false), (SceneManager.lastLoaded, (bool)c.gameObject));
        // Only NextLevel sets the flag. The line before clears it so the result does not depend on
        // earlier tests.
        Assert.Equal(button == "NextLevel", GameManager.Instance.NextLevel);
    }

    static BookReadingScript Objective(int level) {
        PlayerPrefs.SetInt("level", level);
        var book = Make().AddComponent<BookReadingScript>();
        book.gameObject.AddComponent<AudioSource>();
        book.Storytext = Make().AddComponent<tk2dTextMesh>();
        return book;
    }

    [Fact]
    public void ObjectiveIsTypedALetterEach50MsAfterOneSecond() {
        var book = Objective(1);
        const string line = "Drop Passengers to  Metropolitan City Station.";
        // Twenty frames of 50 ms: the text is still empty at one second.
        Play(1, 0.05f);
        Assert.Equal("", book.Storytext.text);
        Play(1, 0.05f);
        Assert.True(book.GetComponent<AudioSource>().isPlaying);
        // During the second second the line is partly typed and the sound is playing.
        Assert.InRange(book.Storytext.text.Length, 1, line.Length - 1);
        Assert.StartsWith(book.Storytext.text, line);
        Play(1.4f, 0.05f);
        Assert.Equal(line, book.Storytext.text);
        // After the full line is typed, btnBook and another 3.5 s leave the text unchanged.
        book.btnBook();
        Play(3.5f, 0.05f);
        Assert.Equal(line, book.Storytext.text);
    }

    [Fact]
    public void ObjectiveOfALevelOutOfRangeThrows() {
        Objective(13);
        // The level is out of range, and the script throws once the 1-second mark is passed.
        // PlayerLoop.Call invokes with DoNotWrapExceptions, so the IndexOutOfRangeException
        // arrives unwrapped instead of as a TargetInvocationException.
        Assert.Throws<IndexOutOfRangeException>(() => Play(1.1f));
    }

    [Theory]
    [InlineData(-0.9f, true, false)]
    [InlineData(-0.5f, false, false)]
    [InlineData(0.9f, false, true)]
    public void NearFullTiltSetsOneSteeringFlag(float axis, bool left, bool right) {
        // JoyStickOUTPUT reads the "Horizontal" axis. Tilts of -0.9 and 0.9 set one flag each,
        // while -0.5 sets neither.
        Make().AddComponent<JoyStickOUTPUT>();
        CnInputManager.SetAxis("Horizontal", axis);
        PlayerLoop.Frame(0.02f);
        Assert.Equal((left, right), (GameManager.Instance.MovLeft, GameManager.Instance.MovRight));
    }

    // Whether the transform faces the point.
    static float Miss(Transform t, Vector3 point) => Vector3.Distance(t.position + t.forward * Vector3.Distance(t.position, point), point);

    [Fact]
    public void OrbitCameraTurnsAboutTheTargetUpToThePitchLimit() {
        var orbit = Make().AddComponent<MouseOrbit>();
        orbit.target = Make().transform;
        orbit.target.position = new Vector3(5, 0, 5);
        orbit.yMaxLimit = 2;
        // The axis names are set as they are spelled here, without the "a".
        CnInputManager.SetAxis("Horizontl", 1);
        CnInputManager.SetAxis("Verticl", -1);
        // After 1 s the yaw is 4 degrees, and the pitch stops at yMaxLimit, 2 degrees. The camera
        // stays at orbit.distance from the target and faces it.
        Play(1);
        Assert.Equal("(2.00, 4.00, 0.00)", orbit.transform.localEulerAngles.ToString());
        Assert.Equal(orbit.distance, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
        Assert.Equal(0, Miss(orbit.transform, orbit.target.position), 3);
        // With no target, one frame makes the cursor visible again.
        orbit.target = null;
        Cursor.visible = false;
        PlayerLoop.Frame(0.02f);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void FlyByCameraMovesRightAndFacesCycle() {
        var camera = Make().AddComponent<CameraMove>();
        camera.Cycle = Make();
        camera.Cycle.transform.position = new Vector3(0, 4, 20);
        // One 1-second frame moves the camera 3 units along x, and the camera turns to face Cycle.
        PlayerLoop.Frame(1);
        Assert.Equal(new Vector3(3, 0, 0), camera.transform.position);
        Assert.Equal(0, Miss(camera.transform, camera.Cycle.transform.position), 3);
    }

    [Fact]
    public void WheelSpinsAFixedAngleEachFrame() {
        var wheel = Make().AddComponent<CheckRotate>();
        // Ten 1-second frames give 22.5 degrees about x.
        Play(10, 1);
        Assert.Equal("(22.50, 0.00, 0.00)", wheel.transform.localEulerAngles.ToString());
    }

    [Fact]
    public void ButtonPulsesToNineTenthsAndBack() {
        var button = Ui();
        button.AddComponent<TEfect>();
        // The first 0.7 s shrinks x and y to 0.9. The next 0.7 s brings them back to 1, while z
        // stays 1.
        Play(0.7f);
        Assert.Equal("(0.90, 0.90, 1.00)", button.transform.localScale.ToString());
        Play(0.7f);
        Assert.Equal("(1.00, 1.00, 1.00)", button.transform.localScale.ToString());
    }

    [Fact]
    public void ShootFiresOneProjectileAFrameAndHidesTheButtonForHalfASecond() {
        var shooter = Make().AddComponent<MainScript>();
        shooter.ShootingButton = Ui();
        shooter.hand = Make();
        // A yaw of 90 makes the projectile fly along +x.
        shooter.hand.transform.localEulerAngles = new Vector3(0, 90, 0);
        shooter.fidget = Make();
        shooter.fidget.AddComponent<Rigidbody>();
        PlayerLoop.Frame(0.02f);
        // The second Shoot in the same frame adds no projectile. The test checks this at the end
        // with Assert.Single.
        shooter.Shoot();
        shooter.Shoot();
        PlayerLoop.Frame(0.02f);
        var projectile = PlayerLoop.Scene.Last();
        // The projectile is the last object added to the scene. Its body moves at 80 units a
        // second along x.
        Assert.Equal("(2.00, 0.00, 0.00)", projectile.transform.position.ToString());
        Assert.Equal("(80.00, 0.00, 0.00)", projectile.GetComponent<Rigidbody>().velocity.ToString());
        // Shooting scales the button to zero. After half a second it is back to one.
        Assert.Equal(Vector3.zero, shooter.ShootingButton.transform.localScale);
        Play(0.5f);
        Assert.Equal(Vector3.one, shooter.ShootingButton.transform.localScale);
        Assert.Single(PlayerLoop.Scene, g => g.name == "object(Clone)");
    }

    [Fact]
    public void AiCarChasesThePlayerWithin15UnitsElseTheWayPoint() {
        var car = Make();
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarAIControl>();
        var chase = car.AddComponent<checkDistance1>();
        chase.player = Make();
        chase.WayPoint = Make();
        chase.WayPoint.transform.position = new Vector3(0, 0, -50);
        // At 14 units the car yaws 90 degrees, toward the player on +x. At 16 units it yaws 180
        // degrees, toward the WayPoint on -z.
        foreach (var (distance, yaw) in new[] { (14f, 90f), (16f, 180f) }) {
            chase.player.transform.position = new Vector3(distance, 0, 0);
            // Each frame runs FixedUpdate, where CarAIControl turns, before Update. A target set
            // in one frame's Update is therefore faced only in the next frame.
            PlayerLoop.Frame(0);
            PlayerLoop.Frame(0);
            Assert.Equal(yaw, car.transform.localEulerAngles.y, 3);
        }
    }

    static GameObject Car(string tag, bool kinematic) {
        var car = Make();
        car.tag = tag;
        car.AddComponent<Rigidbody>().isKinematic = kinematic;
        car.AddComponent<ChangeRotationAI>();
        return car;
    }

    /// <summary>
    /// Rounded to 3 decimals so that exact comparisons hold.
    /// </summary>
    static float Yaw(GameObject car) => MathF.Round(car.transform.localEulerAngles.y, 3);

    [Fact]
    public void StoppedCarTurnsEveryTwoSecondsAndOnASlowHit() {
        // Only a Player-tagged car turns. The Untagged, kinematic car stays at yaw 0 throughout.
        var car = Car("Player", false);
        var parked = Car("Untagged", true);
        // Frames are 0.25 s. The car is at 0 degrees after 2 s, at 30 degrees after 0.5 s more and
        // at 60 degrees after 2 s more: 30 degrees per turn.
        foreach (var (seconds, yaw) in new[] { (2f, 0f), (0.5f, 30f), (2f, 60f) }) {
            Play(seconds, 0.25f);
            Assert.Equal((yaw, 0f), (Yaw(car), Yaw(parked)));
        }
        // A hit at speed 10 leaves the yaw at 60. A hit at speed 0 turns the car to 90.
        foreach (var (speed, yaw) in new[] { (10f, 60f), (0f, 90f) }) {
            car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
            car.SendMessage("OnCollisionEnter", new Collision());
            parked.SendMessage("OnCollisionEnter", new Collision());
            Assert.Equal((yaw, 0f), (Yaw(car), Yaw(parked)));
        }
        Play(2, 0.25f);
        // Two more seconds bring one more turn, to 120 degrees.
        Assert.Equal(120f, Yaw(car));
    }

    static Level1Only Tutorial(int level) {
        PlayerPrefs.SetInt("level", level);
        var tutorial = Make().AddComponent<Level1Only>();
        tutorial.jumpB = Ui();
        tutorial.RunB = Ui();
        tutorial.AttackB = Ui();
        tutorial.DefenceB = Ui();
        // Both later checkpoints start inactive. The frame runs Start for the current level.
        tutorial.check2 = Make(false);
        tutorial.check3 = Make(false);
        PlayerLoop.Frame(0.02f);
        return tutorial;
    }

    static float[] Buttons(Level1Only t) => new[] { t.jumpB, t.RunB, t.AttackB, t.DefenceB }.Select(b => b.transform.localScale.x).ToArray();

    /// <summary>
    /// Level 1 scales all four buttons to 0; level 2 leaves them at 1.
    /// </summary>
    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 1)]
    public void Level1HidesTheFourButtons(int level, float scale) {
        Assert.Equal(new[] { scale, scale, scale, scale }, Buttons(Tutorial(level)));
    }

    [Fact]
    public void CheckpointsShowTheButtonsInTurn() {
        var t = Tutorial(1);
        // The tags run one behind the names: check2 carries "check1" and check3 carries "check2".
        // Each pass hides the checkpoint passed and shows the next. RunB and DefenceB return
        // first, then jumpB, then AttackB.
        foreach (var (tag, passed, next, buttons) in new[] {
            ("check", Make(), t.check2, new float[] { 0, 1, 0, 1 }),
            ("check1", t.check2, t.check3, new float[] { 1, 1, 0, 1 }),
            ("check2", t.check3, null, new float[] { 1, 1, 1, 1 }) }) {
            passed.tag = tag;
            // The Collider is the argument handed to OnTriggerEnter.
            t.gameObject.SendMessage("OnTriggerEnter", passed.AddComponent<Collider>());
            Assert.Equal((false, true), (passed.activeSelf, next?.activeSelf ?? true));
            Assert.Equal(buttons, Buttons(t));
        }
    }

    [Fact]
    public void EnemyIconGoesOnceTheAiIsRemoved() {
        var control = Make().AddComponent<enemyControl>();
        control.enemy = Make();
        var ai = control.enemy.AddComponent<v_AIController>();
        control.icon = Make();
        Play(0.1f);
        Assert.True(control.icon);
        // Removing only the AI component is enough. On the next frame the icon is destroyed, which
        // the implicit bool reports as false.
        Object.Destroy(ai);
        PlayerLoop.Frame(0.02f);
        Assert.False(control.icon);
    }
}
