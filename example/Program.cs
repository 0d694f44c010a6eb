/*
 * Reads standard input line by line until it ends, and turns each line into an action on one
 * shared Scene. Each line is split into words and checked against the Words table. The line is
 * then sent to a change of level state, a spawn, a message to the player's camera, simulated
 * input, or a run of the player loop. Main attaches console printers to the static EnemyScript
 * events before the Scene is built. Input commands set a key or mouse state, run the loop so
 * frames see it, and then release it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the scene and turns typed lines on standard input into what a player and the level do.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed, and nothing else done, whenever the first word is unknown or the line has too few
    /// words.
    /// </summary>
    private const string Usage = "usage: pref KEY VALUE | mission sad|pab | spawn KIND X Z [EX EZ] | send METHOD [ARG] | fire [SECONDS] | drag DX DY | slider | behave N [M] | static N M | dieafter N SECONDS | checkpoint | hidegun | wait SECONDS | status";

    /// <summary>
    /// The words each command needs, itself included.
    /// </summary>
    private static readonly Dictionary<string, int> Words = new Dictionary<string, int>
    {
        { "pref", 3 }, { "mission", 2 }, { "spawn", 4 }, { "send", 2 }, { "fire", 1 }, { "drag", 3 }, { "slider", 1 },
        { "behave", 2 }, { "static", 3 }, { "dieafter", 3 }, { "checkpoint", 1 }, { "hidegun", 1 }, { "wait", 2 }, { "status", 1 },
    };

    public static void Main()
    {
        // Each handler prints one line. The civilian handler reads Constants.CivillianWasCop when
        // the event fires, not when it is attached.
        EnemyScript.OnEnemyKilled += () => Console.WriteLine("event: OnEnemyKilled");
        EnemyScript.OnEnemyExit += () => Console.WriteLine("event: OnEnemyExit");
        EnemyScript.OnCivilianKilled += () => Console.WriteLine("event: OnCivilianKilled (cop: " + Constants.CivillianWasCop + ")");
        EnemyScript.OnStaticTargetReached += () => Console.WriteLine("event: OnStaticTargetReached");
        Scene scene = new Scene();
        string line;
        // ReadLine gives null at end of input, which ends the loop.
        while ((line = Console.ReadLine()) != null)
            Execute(scene, line);
    }

    public static void Execute(Scene scene, string line)
    {
        // Dropping empty entries lets repeated spaces act as one separator. A blank line gives
        // zero words and is skipped.
        string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        int words;
        // Words holds a minimum, and extra words are ignored, with one exception: spawn with
        // exactly five words is refused. For example, "spawn soldier 3 4 7" has an exit X but no
        // exit Z, so it prints the usage instead.
        if (!Words.TryGetValue(a[0], out words) || a.Length < words || (a[0] == "spawn" && a.Length == 5))
        {
            Console.WriteLine(Usage);
            return;
        }
        switch (a[0])
        {
            case "pref":
                // The same key is written as both a float and an int, so either getter finds it.
                // The int is truncated, so 2.7 is stored as 2.
                PlayerPrefs.SetFloat(a[1], Number(a[2]));
                PlayerPrefs.SetInt(a[1], (int)Number(a[2]));
                break;
            case "mission":
                // Any word other than "pab" selects Stand and Deliver. Spawn reads this field, so
                // it must be set before the enemies it should affect.
                scene.level.missionType = a[1] == "pab" ? LevelData.MissionType.PointAtoB : LevelData.MissionType.StandAndDeliver;
                break;
            case "spawn":
                // The exit position is read only from a six-word line. Otherwise it is the zero
                // vector, which Spawn uses only in Point A to B.
                scene.Spawn(a[1], Number(a[2]), Number(a[3]), a.Length > 5 ? new Vector3(Number(a[4]), 0, Number(a[5])) : Vector3.zero);
                break;
            case "send":
                int value;
                // The argument is passed only if it parses as an int. Otherwise the method is
                // called with no argument, and a non-integer argument is dropped.
                if (a.Length > 2 && int.TryParse(a[2], out value))
                    scene.mouseLook.gameObject.SendMessage(a[1], value);
                else
                    scene.mouseLook.gameObject.SendMessage(a[1]);
                break;
            case "fire":
                // Space is held through a run of the given length (zero if omitted). It is then
                // released before one more run of zero seconds.
                Input.SetKey(KeyCode.Space, true);
                PlayerLoop.Run(a.Length > 1 ? Number(a[1]) : 0);
                Input.SetKey(KeyCode.Space, false);
                PlayerLoop.Run(0);
                break;
            case "drag":
                Input.SetMouseButton(true);
                // The pointer moves by DX, DY while the button is down, and one zero-length run
                // lets the frame see the drag. The button is released with no further run.
                Input.mousePosition += new Vector3(Number(a[1]), Number(a[2]), 0);
                PlayerLoop.Run(0);
                Input.SetMouseButton(false);
                break;
            case "slider":
                scene.mouseLook.isZoomSlider = !scene.mouseLook.isZoomSlider;
                break;
            case "behave":
                // Indices go through Number and an int cast, so "1.9" picks enemy 1.
                EnemyScript chaser = scene.enemies[(int)Number(a[1])];
                // With M, the target is enemy M and counts as moving. Without M, the target is
                // null and not moving.
                chaser.target = a.Length > 2 ? scene.enemies[(int)Number(a[2])].gameObject : null;
                chaser.targetIsMoving = chaser.target != null;
                chaser.StartCoroutine(chaser.StartBehaviour());
                break;
            case "static":
                EnemyScript waiter = scene.enemies[(int)Number(a[1])];
                waiter.target = scene.enemies[(int)Number(a[2])].gameObject;
                waiter.StartStaticBehaviour();
                break;
            case "dieafter":
                scene.enemies[(int)Number(a[1])].DieAfter((int)Number(a[2]));
                break;
            case "checkpoint":
                // Switching off and then on makes Unity run the object's disable and enable
                // handling again. The zero run then lets a frame pass.
                scene.checkPoint.gameObject.SetActive(false);
                scene.checkPoint.gameObject.SetActive(true);
                PlayerLoop.Run(0);
                break;
            case "hidegun":
                scene.checkPoint.HideCheckPointGun();
                break;
            case "wait":
                PlayerLoop.Run(Number(a[1]));
                break;
            case "status":
                Status(scene);
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same under any locale. Text that is not a number
    /// throws FormatException.
    /// </summary>
    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Status(Scene scene)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player health={0} bullets fired={1} head shots={2} fov={3:F1} zoomed={4} time scale={5}",
            scene.player.health, Constants.Bullet_Fired, Constants.HeadShots, scene.mouseLook.camera.fieldOfView, scene.mouseLook.isZoomed, Time.timeScale));
        Console.WriteLine(string.Format("level targets left={0} units in scene={1} kill bonus={2} kills: soldier={3} rocket={4} copter={5} tank={6}",
            LMC.g_enemyUnitsRemaining, LMC.totalEnemyUnitsInScene, Constants.killBonus, Constants.kill_count_soldier, Constants.kill_count_rocket, Constants.kill_count_copter, Constants.kill_count_tank));
        // The printed index i is the N or M that behave, static and dieafter take.
        for (int i = 0; i < scene.enemies.Count; i++)
        {
            EnemyScript enemy = scene.enemies[i];
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "enemy {0} {1} position={2} health={3} alive={4} active={5}",
                i, enemy.name, enemy.transform.position, Scene.Health(enemy), enemy.IsAlive, enemy.gameObject.activeSelf));
        }
    }
}
