// Does the Unity editor's and engine's part: builds the scene "prototype" in code and runs its
// frames from the commands on standard input that README.md lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Prototype
{
    public static void Main()
    {
        // Application.LoadLevel clears Engine.objects and runs the builder registered under that
        // name, so Build must be in scenes first.
        Engine.scenes["prototype"] = Build;
        Application.LoadLevel("prototype");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // An empty line or an unknown first word prints the usage and runs no frame.
            if (word.Length == 0 || !new[] { "mouse", "touch", "wait", "retry" }.Contains(word[0]))
            {
                Console.WriteLine("commands: mouse X Y, touch X Y, wait N, retry");
                continue;
            }
            // Only a mouse command holds the button down, and touches are emptied for each
            // command. A press or touch therefore lasts only for the frames of its own command,
            // and the next command releases it.
            Input.mouseButton = word[0] == "mouse";
            Input.touches = new Touch[0];
            if (word[0] == "mouse" || word[0] == "touch")
            {
                Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]));
            }
            if (word[0] == "touch")
            {
                Input.touches = new[] { new Touch { position = Input.mousePosition } };
            }
            if (word[0] == "retry")
            {
                // retry calls LoadScene on the first active GameSystem before its frame runs.
                All<GameSystem>().First().LoadScene();
            }
            // wait N runs N frames and every other command runs one; an N of zero or less runs
            // none.
            for (int i = word[0] == "wait" ? int.Parse(word[1]) : 1; i > 0; i--)
            {
                Engine.Frame();
            }

            var player = All<Player>().First();
            var p = player.transform.localPosition;
            // Each report gives the frame count, the player's local position, hit points and
            // colour, the number of active objects under each name, and every active Text under
            // its object's name.
            Console.WriteLine($"frame {Engine.frameCount} | player ({p.x:0.##}, {p.y:0.##}) hp {player.playerHP} {player.GetComponent<SpriteRenderer>().color} | "
                + string.Join(", ", Engine.objects.Where(o => o.activeSelf).GroupBy(o => o.name).Select(g => g.Key + " " + g.Count())) + " | "
                + string.Join(" | ", All<Text>().Select(t => t.gameObject.name + ": " + t.text)));
        }
    }

    // the scene "prototype"
    public static void Build()
    {
        Sprite("Ground", false);
        // The player is tagged Player and has a collider of radius 0.5; Set fills his hpList with
        // three hearts.
        var player = Sprite("Player", false, "Player", 0.5f).AddComponent<Player>();
        Set(player, "hpList", new List<GameObject> { Sprite("Heart", false), Sprite("Heart", false), Sprite("Heart", false) });
        // Parenting the camera to the player makes its position follow him, since
        // Transform.position adds the parent's position.
        new GameObject("Main Camera").AddComponent<Camera>().transform.parent = player.transform;

        // Stage1, Stage2 and the enemy, line and shot prefabs are built with prefab true, so none
        // of them is in the scene until it is copied.
        Set(new GameObject("GameSystem").AddComponent<GameSystem>(), "stage1Prefab", Sprite("Stage1", true),
            "stage2Prefab", Sprite("Stage2", true), "player", player, "debugText", Text("DebugText"));

        var enemy = Sprite("Enemy", true, "Enemy", 0.3f);
        // The enemy prefab sits at x 400, and its copies keep that position because Instantiate
        // clones its Transform.
        enemy.transform.localPosition = new Vector3(400, 0);
        Set(new GameObject("EnemyManager").AddComponent<EnemyManager>(), "enemyPrefab", enemy.AddComponent<Enemy>(), "enemyCountText", Text("EnemyCountText"));

        var line = Sprite("Line", true).AddComponent<Line>();
        var zyuu = Sprite("Zyuu", true, "Attack", 0.3f);
        zyuu.AddComponent<Zyuu>();
        var animation = zyuu.AddComponent<Animation>();
        // Engine.Frame counts the shot's clip up once a frame and sends OnAnimationFinish to the
        // Zyuu object's scripts when it reaches 30.
        animation.length = 30;
        animation.endEvent = "OnAnimationFinish";
        var zangeki = Sprite("Zangeki", true, "Attack", 0.3f);
        zangeki.AddComponent<Sakura>();
        Set(new GameObject("InputManager").AddComponent<InputManager>(), "linePrefab", line, "text", Text("InputText"), "zyuuPrefab", zyuu, "zangekiPrefab", zangeki);
    }

    // an object with a blank sprite, and a circle collider when it has a radius; a prefab is not in the scene
    static GameObject Sprite(string name, bool prefab, string tag = "Untagged", float radius = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.AddComponent<SpriteRenderer>();
        if (radius > 0)
        {
            o.AddComponent<Collider2D>().radius = radius;
        }
        if (prefab)
        {
            // The GameObject constructor adds every new object to Engine.objects, so a prefab has
            // to be taken out again.
            Engine.objects.Remove(o);
        }
        return o;
    }

    static Text Text(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    // sets [SerializeField] fields, as the editor's serializer does: name, value, name, value...
    static void Set(MonoBehaviour script, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Each name must be a non-public instance field declared on the script's type, and the
            // values follow their names in pairs.
            script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        }
    }

    public static IEnumerable<T> All<T>()
    {
        // Only active objects count, each gives its first component of type T, and the order is
        // scene order.
        return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null);
    }
}
