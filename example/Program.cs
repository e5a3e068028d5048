using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays the host's part that Unity plays for the scripts: builds the scenes in code, feeds typed
// input to the stand-in's frame loop and prints what the screen would show.
public static class Program
{
    const string Commands = "commands: play | reset | move -1|0|1 | press 0|1 | release 0|1 | wait SECONDS";

    // The build order: 0 Menu, 1 Court.
    public static List<(string name, Action build)> Scenes()
    {
        // The list position is the build index: Engine.Boot builds index 0, and
        // SceneManager.LoadScene by name looks the name up in this list.
        return new List<(string name, Action build)> { ("Menu", BuildMenu), ("Court", BuildCourt) };
    }

    static void BuildMenu()
    {
        // This must match a name in Scenes; a name not found there gives index -1 and queues no
        // load.
        new GameObject("Play").AddComponent<PlayGame>().nameScene = "Court";
    }

    // The player's baseline is y = -4 and the bot's y = 4; points 0 to 4 run from left to right.
    static void BuildCourt()
    {
        GameObject audio = new GameObject("Audio") { tag = "Audio" };
        Music music = audio.AddComponent<Music>();
        music.musicAudioSource = audio.AddComponent<AudioSource>();
        music.vfxAudioSource = audio.AddComponent<AudioSource>();
        // A clip is only its name, and AudioSource prints that name, so these names are what the
        // output and the tests show.
        music.musicClip = new AudioClip { name = "music" };
        music.push = new AudioClip { name = "push" };
        music.youwin = new AudioClip { name = "youwin" };
        music.youlose = new AudioClip { name = "youlose" };

        Ball ball = Place<Collider2D>("Ball", 0, 0, 0.5f, 0.5f).gameObject.AddComponent<Ball>();
        ball.gameObject.AddComponent<BallSound>();
        ball.speed = 3;
        // Both rows run from x -4 to 4 in steps of 2; the player's row lies just behind the player
        // at y -3.5, and the bot's row lies on the bot's line.
        ball.PlayPoints = Points("PlayPoints", -4);
        ball.BotPoints = Points("BotPoints", 4);
        ball.win = new GameObject("Win").AddComponent<Image>();
        ball.lose = new GameObject("Lose").AddComponent<Image>();

        CapsuleCollider2D capsule = Place<CapsuleCollider2D>("Player", 0, -3.5f, 1.2f, 0.4f);
        Player player = capsule.gameObject.AddComponent<Player>();
        // The field names must match the declared private fields exactly, or GetField returns null
        // and the SetValue call fails.
        Serialize(player, "player", capsule);
        Serialize(player, "speed", 4f);

        Collider2D botCollider = Place<Collider2D>("Bot", 0, 4, 1.2f, 0.4f);
        botCollider.isTrigger = true;
        Bot bot = botCollider.gameObject.AddComponent<Bot>();
        bot.speed = 0.8f;
        // This is the same array as the ball's BotPoints, not a copy.
        bot.targetPoints = ball.BotPoints;

        // A ball at rest on a point overlaps the zone behind it.
        Place<Collider2D>("PointsP", 0, -5, 12, 2).isTrigger = true;
        // Each zone is 12 by 2, and this one spans x -6 to 6 and y 4 to 6; a 0.5 ball at y 4 gives
        // |4 - 5| * 2 = 2 < 0.5 + 2, so it overlaps.
        Place<Collider2D>("PointsB", 0, 5, 12, 2).isTrigger = true;
        new GameObject("Reset").AddComponent<LoadScene>();
    }

    // An object tagged with its own name, with a box collider of the given size.
    static T Place<T>(string name, float x, float y, float width, float height) where T : Collider2D, new()
    {
        GameObject gameObject = new GameObject(name) { tag = name };
        gameObject.transform.position = new Vector3(x, y);
        T collider = gameObject.AddComponent<T>();
        collider.size = new Vector3(width, height);
        return collider;
    }

    static Transform[] Points(string name, float y)
    {
        Transform[] points = new Transform[5];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new GameObject(name + "[" + i + "]").transform;
            points[i].position = new Vector3(i * 2 - 4, y);
        }
        return points;
    }

    // Fills a private [SerializeField] field, as Unity's scene loader does.
    static void Serialize(MonoBehaviour behaviour, string field, object value)
    {
        behaviour.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(behaviour, value);
    }

    static void Main()
    {
        // Invariant culture keeps both the F2 output and float.TryParse on a decimal point,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // This builds Menu and sends Awake; Start waits for the first frame, so the first status
        // comes before any Start has run.
        Engine.Boot(Scenes());
        Console.WriteLine(Commands);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Apply(line))
            {
                Console.WriteLine(Commands);
            }
            Console.WriteLine(Status());
        }
    }

    // Each command takes one frame, as a click or key press would; wait runs as many as fit.
    static bool Apply(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (string.Join(" ", words))
        {
            case "play":
                Object.FindObjectOfType<PlayGame>()?.Play();
                break;
            case "reset":
                Object.FindObjectOfType<LoadScene>()?.ResetGame();
                break;
            case "move -1" or "move 0" or "move 1":
                // The case guarantees that words[1] is -1, 0 or 1; the axis keeps that value for
                // every later frame until it is set again.
                Input.SetAxisRaw("Horizontal", int.Parse(words[1]));
                break;
            case "press 0" or "press 1":
                Input.PressMouseButton(int.Parse(words[1]));
                break;
            case "release 0" or "release 1":
                Input.ReleaseMouseButton(int.Parse(words[1]));
                break;
            default:
                // Only "wait" followed by one non-negative number runs frames: "wait 0.5" runs
                // Round(0.5 / 0.02) = 25 frames, with no extra Step after them.
                if (words is ["wait", string text] && float.TryParse(text, out float seconds) && seconds >= 0)
                {
                    Engine.Run(seconds);
                    return true;
                }
                return false;
        }
        // A press is stored for frame count + 1, so this frame is the one in which
        // GetMouseButtonDown is true.
        Engine.Step();
        return true;
    }

    static string Status()
    {
        string status = $"{SceneManager.GetActiveScene().name}  time {Time.time:F2}";
        Ball ball = Object.FindObjectOfType<Ball>();
        // Menu has no Ball; whenever a Ball is present, the court is expected to hold a Bot and a
        // Player too.
        if (ball != null)
        {
            Vector3 at = ball.transform.position;
            Vector3 bot = Object.FindObjectOfType<Bot>().transform.position;
            status += $"  ball ({at.x:F2}, {at.y:F2}) -> {ball.currentTarget?.name ?? "none"}"
                + $"  player x {Object.FindObjectOfType<Player>().transform.position.x:F2}  bot ({bot.x:F2}, {bot.y:F2})"
                + (ball.win.gameObject.activeSelf ? "  WIN" : "") + (ball.lose.gameObject.activeSelf ? "  LOSE" : "");
        }
        return status + $"  timeScale {Time.timeScale}";
    }
}
