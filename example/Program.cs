// The start, doing the engine's part and no more: it builds scene 0 and runs its frames from typed lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the stub engine from the console: Begin builds the scene and runs one frame, then each
/// typed line becomes frames through Type, and Print shows the state before the first line and
/// after every line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Begin();
        string line;
        for (Print(); (line = Console.ReadLine()) != null; Print()) Type(line);
    }

    /// <summary>
    /// Keys named on a line are held for every frame it runs, but the engine counts a key as
    /// pressed only in a frame where it was not held the frame before. So "5 Space" is one press,
    /// and typing "1 Space" twice in a row is also one press, because the key stays held between
    /// lines.
    /// </summary>
    public static void Type(string line)
    {
        var canvas = GameObject.Find("Canvas");
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Key names parse case-insensitively; a word that is no KeyCode becomes -1, which marks
        // the line as bad below.
        var keys = words.Skip(1).Select(w => Enum.TryParse(w, true, out KeyCode key) ? key : (KeyCode)(-1)).ToArray();
        // Stays 1 for start and restart, which skip the number parse, so each of them is followed
        // by one frame with no keys held.
        int frames = 1;
        if (line == "start") canvas.GetComponent<GameStart>().Game_Start();
        else if (line == "restart") canvas.GetComponent<GameOver>().Restart();
        else if (!int.TryParse(words.FirstOrDefault(), out frames) || keys.Contains((KeyCode)(-1)))
        {
            Console.WriteLine("type N KEY..., start or restart");
            return;
        }
        // A count of zero or below runs no frame; each frame is 0.02 s before the engine scales it
        // by Time.timeScale.
        for (int i = 0; i < frames; i++) Engine.Frame(0.02f, keys);
    }

    public static void Begin()
    {
        // The axis table must be filled before the first frame, because GetAxis looks each name
        // up. It gives +1 for the second key, -1 for the first, and 0 for both or neither.
        Input.axes["HorizontalPlayer1"] = (KeyCode.A, KeyCode.D);
        Input.axes["VerticalPlayer1"] = (KeyCode.S, KeyCode.W);
        Input.axes["HorizontalPlayer2"] = (KeyCode.LeftArrow, KeyCode.RightArrow);
        Input.axes["VerticalPlayer2"] = (KeyCode.DownArrow, KeyCode.UpArrow);
        SceneManager.scenes = new Action[] { BuildScene };
        // Loading clears every object and runs BuildScene; the frame after it gives each object
        // its Start call before any typed line.
        SceneManager.LoadScene(0);
        Engine.Frame(0.02f);
    }

    static void BuildScene()
    {
        var prefabs = new GameObject("Prefabs");
        // Prefabs is inactive, so its children count as inactive too, and frames, Find and
        // FindObjectsOfType skip these templates; clones made from them have no parent and are
        // active.
        prefabs.SetActive(false);
        var shellExplosion = Child("ShellExplosion", prefabs);
        var tankExplosion = Child("TankExplosion", prefabs);
        shellExplosion.AddComponent<DestroyForTime>().time = tankExplosion.AddComponent<DestroyForTime>().time = 1.5f;
        var shell = Child("Shell", prefabs);
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<Collider>().isTrigger = true;
        var shellController = shell.AddComponent<ShellController>();
        shellController.shellExplosionPrefab = shellExplosion;
        shellController.shellExplosionSound = new AudioClip { name = "ShellExplosion" };
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<GameStart>().panel = Child("StartPanel", canvas);
        var gameOver = canvas.AddComponent<GameOver>();
        gameOver.panel = Child("GameOverPanel", canvas);

        Transform Tank(int number)
        {
            var tank = new GameObject("Tank" + number) { tag = "Player" };
            // Tank1 starts at (-4, 0, 0) with yaw 90, so its forward is +x, and Tank2 starts at
            // (4, 0, 0) with yaw 270, so the two face each other.
            tank.transform.position = new Vector3(number * 8 - 12, 0, 0);
            tank.transform.rotation = Quaternion.Euler(0, number * 180 - 90, 0);
            tank.AddComponent<Rigidbody>();
            tank.AddComponent<Collider>().radius = 1;
            tank.AddComponent<AudioSource>();
            var movement = tank.AddComponent<TankMovement>();
            movement.number = number;
            movement.speed = 5;
            movement.angularSpeed = 2;
            movement.idleSound = new AudioClip { name = "EngineIdle" };
            movement.drivingSound = new AudioClip { name = "EngineDriving" };
            var attack = tank.AddComponent<TankAttack>();
            attack.fireKey = number == 1 ? KeyCode.Space : KeyCode.Return;
            attack.ShellPrefab = shell;
            attack.shotSound = new AudioClip { name = "ShotFiring" };
            var health = tank.AddComponent<TankHealth>();
            health.hpSlider = Child("HealthSlider", tank).AddComponent<Slider>();
            health.hpSlider.value = 1;
            health.tankExplosionPrefab = tankExplosion;
            health.tankExplosionSound = new AudioClip { name = "TankExplosion" };
            health.gameOver = gameOver;
            // Two units ahead in local z: for Tank1's yaw of 90 that is (2, 0, 0) from the tank,
            // or (-2, 0, 0) in the world.
            Child("FirePosition", tank).transform.localPosition = new Vector3(0, 0, 2);
            return tank.transform;
        }

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 20, -20);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<FollowTarget>();
        follow.player1 = Tank(1);
        follow.player2 = Tank(2);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void Print()
    {
        var camera = Camera.main;
        var panels = string.Join(" ", new[] { "StartPanel", "GameOverPanel" }.Where(p => GameObject.Find(p) != null));
        Console.WriteLine($"time scale {Time.timeScale}, camera {camera.transform.position} size {camera.orthographicSize:F2}, panels shown: {panels}");
        foreach (var name in new[] { "Tank1", "Tank2" })
        {
            var tank = GameObject.Find(name)?.GetComponent<TankHealth>();
            Console.WriteLine(tank == null ? name + " destroyed" : $"{name} at {tank.transform.position} heading {tank.transform.rotation.eulerAngles.y:F0}"
                + $" hp {tank.hp} bar {tank.hpSlider.value:F2} engine {tank.GetComponent<AudioSource>().clip.name}");
        }
        // Clones are recognised by the name suffix that Instantiate gives them; a clone prints one
        // line for each MonoBehaviour it has.
        foreach (var clone in GameObject.FindObjectsOfType<MonoBehaviour>().Where(b => b.gameObject.name.EndsWith("(Clone)")))
            Console.WriteLine($"{clone.gameObject.name} at {clone.transform.position}");
    }
}
