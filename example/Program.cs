// The start: does the engine's part for the level scene. It builds scene 2's objects with the
// scripts on them, then plays the commands of standard input, one a line (the README lists them).
using System;
using System.Globalization;
using System.Linq;
using CnControls;
using Invector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;

// The program needs exactly one argument, an integer level. Otherwise it prints the usage and
// exits with code 1.
if (args.Length != 1 || !int.TryParse(args[0], out int level)) {
    Console.WriteLine("usage: dotnet run --project example -- LEVEL");
    return 1;
}
// As the level menu, which is not in these files, does.
PlayerPrefs.SetInt("level", level);
// The constructor already plays the scene's first frame, so the stored level has to be set before
// it.
var scene = new LevelScene();
string line;
while ((line = Console.ReadLine()) != null) {
    // Extra spaces are dropped. An empty line gives no words, so FirstOrDefault is null and the
    // line is reported as unknown.
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    double frames = 0;
    try {
        // Commands are matched on their first word and their word count. A known word with the
        // wrong count falls to default.
        switch (w.FirstOrDefault(), w.Length) {
            case ("wait", 2):
                // Seconds become frames of 0.02 s, rounded to nearest even: "wait 1" gives 50
                // frames and "wait 0.01" gives none. A negative wait gives a negative count, so no
                // frame runs.
                frames = Math.Round(Number(w[1]) / 0.02);
                break;
            // A button's press is handled in a frame.
            case ("tap", 2) when scene.Button(w[1]) is Action press:
                // An unknown name makes Button return null, which fails the pattern, so the line
                // reaches default.
                press();
                frames = 1;
                break;
            case ("axis", 3):
                // Only stores the value; no frame runs. Scripts see the value from the next wait
                // or tap on, until it is set again.
                CnInputManager.SetAxis(w[1], Number(w[2]));
                break;
            case ("bus", 3):
                // Places the bus on the ground plane at once, without a frame.
                scene.bus.transform.position = new Vector3(Number(w[1]), 0, Number(w[2]));
                break;
            case ("hit", 1):
                // Zeroing the velocity makes the hit a slow one. The tests show that a slow hit
                // turns a Player-tagged car by 30 degrees, while a hit at speed 10 does not.
                scene.car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                scene.car.SendMessage("OnCollisionEnter", new Collision());
                break;
            case ("pass", 2):
                // Tags run one behind the names: "check" is object check, "check1" is check2 and
                // "check2" is check3. At the start only "check" is active.
                var checkpoint = scene.checkpoints.FirstOrDefault(c => c.activeSelf && c.CompareTag(w[1]));
                // No active match, including a null, means nothing happens and no error is
                // printed.
                if (checkpoint) {
                    scene.bus.SendMessage("OnTriggerEnter", checkpoint.GetComponent<Collider>());
                }
                break;
            case ("kill", 1):
                // The Enemy object stays; removing only its AI lets enemyControl drop the icon on
                // a later frame.
                UnityEngine.Object.Destroy(scene.enemy.GetComponent<v_AIController>());
                break;
            case ("show", 1):
                Show();
                break;
            default:
                Console.WriteLine($"unknown command: {line}");
                break;
        }
    } catch (FormatException) {
        // Thrown by float.Parse for a number it cannot read. frames stays 0, so no frame runs.
        Console.WriteLine($"unknown command: {line}");
    }
    // Frames of 0.02 s. A load of scene 2 builds the level again; the other scenes are not in these files.
    for (int i = 0; i < frames; i++) {
        // True only when a scene load took effect. The engine has then already cleared every
        // object in the scene.
        if (!PlayerLoop.Frame(0.02f)) {
            continue;
        }
        // Any load other than scene 2 ends the program with exit code 0.
        if (SceneManager.lastLoaded != 2) {
            Console.WriteLine($"scene {SceneManager.lastLoaded} loaded: it is not in these files");
            return 0;
        }
        // RePlay loads scene 2, so the level is rebuilt. The rebuild plays its own zero-second
        // frame, and the rest of this command's frames run on the new objects.
        scene = new LevelScene();
    }
}
// The end of standard input ends the program with code 0.
return 0;

// The invariant culture reads a point as the decimal mark in any locale.
float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

void Show() {
    // Objects are listed in creation order, with copies appended at the end. Vectors print with
    // two decimals.
    foreach (var g in PlayerLoop.Scene) {
        var mesh = g.GetComponent<tk2dTextMesh>();
        Console.WriteLine($"{g.name} {(g.activeSelf ? "active" : "inactive")} position {g.transform.position} angles {g.transform.localEulerAngles} scale {g.transform.localScale}" + (mesh ? $" text \"{mesh.text}\"" : ""));
    }
    var game = GameManager.Instance;
    // Invariant formatting keeps the output the same in any locale.
    Console.WriteLine(FormattableString.Invariant($"time {Time.time:F2} timeScale {Time.timeScale} AudioListener.pause {AudioListener.pause} Cursor.visible {Cursor.visible} MovLeft {game.MovLeft} MovRight {game.MovRight} NextLevel {game.NextLevel} scene {SceneManager.lastLoaded}"));
}

// The level scene, scene 2: an object for each thing that the scripts' fields name, named after it.
class LevelScene {
    public readonly Controller controller;
    public readonly BookReadingScript book;
    public readonly MainScript shooter;
    public readonly GameObject bus, car, enemy;
    public readonly GameObject[] checkpoints;

    public LevelScene() {
        controller = Add<Controller>("Controller");
        // Twelve inactive objects, Level1 to Level12. The tests show the controller activating
        // index level - 1.
        controller.Levels = Enumerable.Range(1, 12).Select(n => Make("Level" + n, false)).ToArray();
        controller.PausPopUp = Make("PausPopUp", false);
        controller.TimeOver = Make("TimeOver", false);
        controller.rccCanves = Make("rccCanves");
        // The order matters: the first child and then the second are read back through GetChild(0)
        // and GetChild(1).
        Ui("rccCanves/0").transform.SetParent(controller.rccCanves.transform);
        Ui("rccCanves/1").transform.SetParent(controller.rccCanves.transform);
        controller.TimeAndPause = Make("TimeAndPause");
        controller.Timer = Make("Timer", false);
        controller.time = Add<tk2dTextMesh>("time");

        book = Add<BookReadingScript>("BookReadingScript");
        // BookReadingScript plays this AudioSource while it types, as the tests check through
        // isPlaying.
        book.gameObject.AddComponent<AudioSource>();
        book.Storytext = Add<tk2dTextMesh>("Storytext");

        bus = Make("Bus");
        var tutorial = bus.AddComponent<Level1Only>();
        tutorial.jumpB = Ui("jumpB");
        tutorial.RunB = Ui("RunB");
        tutorial.AttackB = Ui("AttackB");
        tutorial.DefenceB = Ui("DefenceB");
        // The assignments inside the array also set the tutorial's check2 and check3 fields.
        checkpoints = new[] { Checkpoint("check", "check", true), tutorial.check2 = Checkpoint("check2", "check1", false), tutorial.check3 = Checkpoint("check3", "check2", false) };

        Add<JoyStickOUTPUT>("JoyStickOUTPUT");
        Add<MouseOrbit>("OrbitCamera").target = bus.transform;
        var flyBy = Add<CameraMove>("FlyByCamera");
        flyBy.Cycle = Make("Cycle");
        flyBy.Cycle.transform.position = new Vector3(0, 0, 20);
        Add<CheckRotate>("Wheel");
        Ui("Button").AddComponent<TEfect>();

        shooter = Add<MainScript>("MainScript");
        shooter.ShootingButton = Ui("ShootingButton");
        shooter.ThrowSound = Make("ThrowSound");
        shooter.hand = Make("hand");
        shooter.fidget = Make("fidget");
        // Shooting copies fidget together with its Rigidbody, so the copies move by their velocity
        // each frame.
        shooter.fidget.AddComponent<Rigidbody>();

        // Tagged Player, as ChangeRotationAI's collision branch asks.
        car = Make("AICar");
        car.tag = "Player";
        // The car starts 30 units from the bus at the origin, beyond the 15 units within which the
        // tests show it chasing the player. It therefore heads for the WayPoint.
        car.transform.position = new Vector3(30, 0, 0);
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarAIControl>();
        var chase = car.AddComponent<checkDistance1>();
        chase.player = bus;
        chase.WayPoint = Make("WayPoint");
        chase.WayPoint.transform.position = new Vector3(30, 0, 60);
        car.AddComponent<ChangeRotationAI>();

        enemy = Make("Enemy");
        enemy.AddComponent<v_AIController>();
        var enemyIcon = Add<enemyControl>("enemyControl");
        enemyIcon.enemy = enemy;
        enemyIcon.icon = Make("icon");
        // The scene starts before any command, in a frame of no time.
        PlayerLoop.Frame(0);
    }

    /// <summary>
    /// Names not listed give null, which the tap command reports as unknown.
    /// </summary>
    public Action Button(string name) => name switch {
        "Pause" => controller.Pause,
        "Resume" => controller.Resume,
        "RePlay" => controller.RePlay,
        "Menu" => controller.Menu,
        "NextLevel" => controller.NextLevel,
        "btnBook" => book.btnBook,
        "Shoot" => shooter.Shoot,
        _ => null,
    };

    static GameObject Make(string name, bool active = true) {
        // Constructing a GameObject also adds it to PlayerLoop.Scene, so everything made here is
        // updated and listed by show.
        var g = new GameObject(name);
        g.SetActive(active);
        return g;
    }

    static GameObject Ui(string name) {
        var g = Make(name);
        // The RectTransform replaces the object's Transform rather than becoming a second one.
        g.AddComponent<RectTransform>();
        return g;
    }

    static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

    static GameObject Checkpoint(string name, string tag, bool active) {
        var g = Make(name, active);
        g.tag = tag;
        // The pass command hands this Collider to the bus's OnTriggerEnter.
        g.AddComponent<Collider>();
        return g;
    }
}
