// The start: does the host's part, as Unity's player would. Builds the two scenes, reads input lines from
// standard input and runs frames, then prints what is left in the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program
{
    /// <summary>
    /// Feeds each standard-input line to Play until input ends, then prints every object left in
    /// the scene with its position and, where present, player life, enemy life and sprite name; the
    /// ?. operators print nothing for a missing component.
    /// </summary>
    public static void Main()
    {
        Register();
        Application.LoadLevel("Title");
        string line;
        while ((line = Console.ReadLine()) != null)
            Play(line);
        Console.WriteLine("Level: " + Application.loadedLevelName);
        foreach (GameObject g in Application.scene)
            Console.WriteLine($"{g.name} {g.transform.position} {g.GetComponent<Player>()?.life}{g.GetComponent<Enemy>()?.life}{g.GetComponent<SpriteRenderer>()?.sprite.name}");
    }

    /// <summary>
    /// LoadLevel runs the action stored under a scene name, so this must run before the first
    /// LoadLevel call.
    /// </summary>
    public static void Register()
    {
        Application.levels["Title"] = Title;
        Application.levels["Level1"] = Level1;
    }

    // One line: the number of frames, then what is held during them.
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Axis and held keys are reset for every line, so they last exactly the frames of that
        // line; pressed is not cleared here because Frame clears it after the first frame, which
        // makes each press a one-frame event.
        Input.axes["Horizontal"] = 0;
        Input.held.Clear();
        foreach (string word in words.Skip(1))
        {
            // Splits on both separators, so "mouse=5,5" gives mouse, 5, 5 and "Horizontal=-1"
            // gives Horizontal, -1.
            string[] pair = word.Split('=', ',');
            if (pair[0] == "Horizontal")
                Input.axes["Horizontal"] = Number(pair[1]);
            else if (pair[0] == "mouse")
                Input.mousePosition = new Vector3(Number(pair[1]), Number(pair[2]), 0);
            else
                Input.pressed.Add(word);
            // Mouse0 and Mouse1 go both to pressed, above, and to held; any other word starting
            // with Mouse makes Enum.Parse throw, since KeyCode has only those two.
            if (word.StartsWith("Mouse"))
                Input.held.Add(Enum.Parse<KeyCode>(word));
        }
        for (int i = 0; i < int.Parse(words[0]); i++)
            Application.Frame();
    }

    /// <summary>
    /// The camera sits at the origin and ScreenPointToRay keeps the mouse x and y, so a click at
    /// (1,0) lands inside the 4×1 start box (|x| &lt; 2, |y| &lt; 0.5) while (5,5) misses it.
    /// </summary>
    public static void Title()
    {
        Make("Camera", "MainCamera", 0, 0).AddComponent<Camera>();
        GameObject start = Make("StartButton", "Start", 0, 0);
        AddBox<Collider>(start, 4, 1);
        start.AddComponent<Animator>();
        start.AddComponent<StartGame>();
    }

    public static void Level1()
    {
        // Centred at y -0.5 with height 1, its top is at 0, where Step stops falling bodies, so a
        // body at rest overlaps it: |0 - (-0.5)| × 2 = 1 < 1 + 1.
        AddBox<Collider2D>(Make("Ground", "ground", 0, -0.5f), 1000, 1);

        GameObject player = Make("Player", "Player", 0, 0);
        AddBox<Collider2D>(player, 1, 1);
        // Step pairs only boxes of the same type, so giving an object both box types makes each
        // contact send both the 2D and the plain trigger messages.
        AddBox<Collider>(player, 1, 1);
        player.AddComponent<Rigidbody2D>().drag = 5;
        player.AddComponent<Animator>();
        player.AddComponent<Player>().hitSound = new AudioClip { name = "hitSound" };
        player.AddComponent<PlayerCollision>().me = player;
        player.AddComponent<Grounded>().me = player;

        GameObject enemy = Make("Enemy", "Enemy", 4, 0);
        AddBox<Collider2D>(enemy, 1, 1);
        AddBox<Collider>(enemy, 1, 1);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        Enemy enemyScript = enemy.AddComponent<Enemy>();
        enemyScript.me = enemy;
        enemyScript.effect = Prefab("HitEffect");
        enemyScript.hitReceivedSound = new AudioClip { name = "enemyDeathSound" };
        EnemyTrigger trigger = enemy.AddComponent<EnemyTrigger>();
        trigger.enemy = enemy;
        trigger.hitReceivedSound = new AudioClip { name = "enemyHitSound" };

        GameObject camera = Make("Camera", "MainCamera", 0, 3);
        camera.AddComponent<Camera>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.target = player.transform;
        follow.fadeOut = Prefab("FadeOut");
        follow.switchSound = new AudioClip { name = "switchSound" };

        for (int i = 0; i < 2; i++)
        {
            GameObject background = Make("Background" + i, "background", i * 20, 5);
            SwitchBackground switcher = background.AddComponent<SwitchBackground>();
            switcher.bgOrigin = new Sprite { name = "bgOrigin" };
            switcher.bgToon = new Sprite { name = "bgToon" };
            background.AddComponent<SpriteRenderer>().sprite = switcher.bgOrigin;
        }

        AddBox<Collider2D>(Make("CandyLand", "Untagged", 30, 0.3f), 0.5f, 0.4f).gameObject.AddComponent<CandyLand>();
    }

    static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static T AddBox<T>(GameObject g, float width, float height) where T : Box, new()
    {
        T box = g.AddComponent<T>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// Removed from the scene at once, so it gets no frame messages, is not found by tag and is not
    /// destroyed by LoadLevel; me points at the prefab so Instantiate can remap it to the clone.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<Effect>().me = prefab;
        Application.scene.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
