// The console start, doing the engine's part: one command a line, then one step, then the screen.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Host sets up the level when it is constructed. Each input line then gets exactly one reply line,
// until ReadLine returns null at end of input.
Host host = new Host();
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(host.Run(line));

/// <summary>
/// Builds the level as plain objects and turns text commands into input, simulated collisions and
/// frame steps, then reports what the player can see after each one.
/// </summary>
public class Host
{
    public PlayerController player;
    List<GameObject> objects;
    GameObject[] targets;
    GameObject wall;

    public Host()
    {
        // SceneManager.LoadScene ends up here and its index is ignored. Build replaces player and
        // objects, so anything still holding the old player sees a level that no longer steps.
        SceneManager.loader = index => Build();
        Build();
    }

    // The level as the scene holds it; Awake and Start as the engine sends them.
    void Build()
    {
        // Each build starts a fresh list, so objects of the previous level are dropped and Send no
        // longer reaches them.
        objects = new List<GameObject>();
        player = Add("Player").AddComponent<PlayerController>();
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<WallBouncer>();
        player.transform.position = new Vector3(0, 0.5f, 0);
        player.StartPoint = Add().transform;
        player.EndPoint = Add().transform;
        // EndPoint is parented before its position is set, so (0, 0, 1) is stored as an offset
        // turned by StartPoint's yaw, and setting that yaw later swings EndPoint around
        // StartPoint.
        player.EndPoint.parent = player.StartPoint;
        player.EndPoint.position = new Vector3(0, 0, 1);
        player.LR = Add<LineRenderer>();
        player.TimeSpent = Add<Text>();
        player.BallAmount = Add<Text>();
        player.Degree = Add<Text>();
        player.EndTime = Add<Text>();
        player.ForceSlider = Add<Slider>();
        player.AngleSlider = Add<Slider>();
        player.ShootPanel = Add();
        player.ScorePanel = Add();
        player.CongratulationsPanel = Add();
        player.CongratulationsPanel.SetActive(false);
        // The index into this array is the number that the hit and knock commands take, 0 to 2;
        // any other number throws.
        targets = new[] { Add("Target"), Add("Target"), Add("Target") };
        foreach (GameObject target in targets)
            target.AddComponent<TargetCounter>();
        // The wall gets no components, so its half of a wall collision reaches nothing.
        wall = Add("Wall");
        // Every object gets Awake before any object gets Start, and each pass goes in Add order.
        Send("Awake");
        Send("Start");
    }

    GameObject Add(string tag = "Untagged")
    {
        objects.Add(new GameObject { tag = tag });
        return objects[^1];
    }

    T Add<T>() where T : Component, new() => Add().AddComponent<T>();

    void Send(string message)
    {
        foreach (GameObject o in objects)
            o.SendMessage(message);
    }

    // One frame: the fixed step, then Update.
    void Step()
    {
        Send("FixedUpdate");
        Send("Update");
    }

    public string Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line yields no token and falls to the default, which returns before stepping.
        switch (a.Length > 0 ? a[0] : "")
        {
            case "aim":
                player.ForceSlider.value = float.Parse(a[1]);
                player.AngleSlider.value = float.Parse(a[2]);
                break;
            case "shoot":
                player.Shoot();
                break;
            case "wait":
                // Steps are 0.02 s, so wait 9.24 runs 462 steps here and wait 0 runs none; the
                // closing step below always adds one more.
                for (int n = (int)MathF.Round(float.Parse(a[1]) / Time.deltaTime); n > 0; n--)
                    Step();
                break;
            case "hit":
                // The normal points against the ball's motion, so for a ball at rest it is the
                // zero vector.
                Collide(player.gameObject, targets[int.Parse(a[1])], -player.GetComponent<Rigidbody>().velocity.normalized);
                break;
            case "knock":
                Collide(targets[int.Parse(a[1])], targets[int.Parse(a[2])]);
                break;
            case "wall":
                Collide(player.gameObject, wall, new Vector3(float.Parse(a[1]), 0, float.Parse(a[2])));
                break;
            case "rest":
                player.GetComponent<Rigidbody>().velocity = new Vector3();
                break;
            case "key":
                // Only None and R parse. The key lasts for the one step below and is cleared after
                // it.
                Input.down = Enum.Parse<KeyCode>(a[1]);
                break;
            default:
                return "unknown command: " + line;
        }
        Step();
        Input.down = KeyCode.None;
        return $"{player.TimeSpent.text} | {player.BallAmount.text} | {player.Degree.text} | "
            + $"shoot panel {player.ShootPanel.activeSelf} | line {player.LR.GetPosition(0)} {player.LR.GetPosition(1)} "
            + $"shown {player.LR.gameObject.activeSelf} | velocity {player.GetComponent<Rigidbody>().velocity}"
            + (player.CongratulationsPanel.activeSelf ? " | Congratulations! " + player.EndTime.text : "");
    }

    // Both bodies get the collision, each with the other; a ball hits a target head-on.
    static void Collide(GameObject a, GameObject b, Vector3 normal = default)
    {
        // Both sides share one contact array, so each sees the same normal rather than opposite
        // ones.
        ContactPoint[] contacts = { new ContactPoint { normal = normal } };
        a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, contacts = contacts });
        b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, contacts = contacts });
    }
}
