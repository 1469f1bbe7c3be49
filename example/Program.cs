// The start: does Unity's part for the game's scripts. It builds the two scenes with the objects and
// field values that the scripts look up, loads the first one and plays it from typed commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The menu scene is built, woken and started here, before the first command is read.
        Start();
        string line;
        // ReadLine gives null at end of input, so piped commands run one by one and then Main
        // returns.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // With the invariant culture, float.Parse in wait and move reads "0.5" with a dot on any
        // machine, and printed numbers use a dot too.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Only the builders are registered here. Engine.LoadScene calls one each time its scene
        // loads, so every load rebuilds fresh objects.
        Engine.AddScene("scenceMenu", BuildMenu);
        Engine.AddScene("scencePlay", BuildPlay);
        Engine.LoadScene("scenceMenu");
    }

    /// <summary>
    /// The scene's stage button event: a click shows its target.
    /// </summary>
    class OpenOnClick : MonoBehaviour
    {
        public GameObject target;

        /// <summary>
        /// Reached through the click command's SendMessage. SetActive also wakes the target, so
        /// scripts on a panel first shown here get their Awake now.
        /// </summary>
        void OnClick()
        {
            target.SetActive(true);
        }
    }

    /// <summary>
    /// The new object joins the current scene as soon as it is constructed. With no parent it sits
    /// at the root, where LoadScene's wake pass reaches it.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// Both scenes start from the same kind of root, holding UIRoot and initUI.
    /// </summary>
    static GameObject MakeUIRoot()
    {
        GameObject root = Make("UI Root");
        root.AddComponent<UIRoot>();
        root.AddComponent<initUI>();
        return root;
    }

    static void BuildMenu()
    {
        GameObject root = MakeUIRoot();
        Make("Level Manager").AddComponent<cLevelManager>();

        GameObject story = Make("Panel (Story)", root);
        story.AddComponent<cStoryBoardManager>();
        GameObject texture = Make("Texture", story);
        texture.AddComponent<UITexture>();
        TweenPosition tween = texture.AddComponent<TweenPosition>();
        // When its tween plays, the story texture slides from y 0 up to y 720, and z stays at -1.
        tween.from = new Vector3(0, 0, -1);
        tween.to = new Vector3(0, 720, -1);
        Make("Button (Run)", story).AddComponent<uiBtnScale>();
        GameObject fight = Make("Button (Fight)", story);
        fight.AddComponent<btnFight>();
        fight.AddComponent<uiBtnScale>();
        // The panel is switched off before the build ends, so LoadScene's wake pass stops here.
        // Its scripts get Awake only when a stage button shows the panel.
        story.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            // Five buttons, named "Button 0(Stage)" to "Button 4(Stage)", all open the same story
            // panel, and commands must name them exactly so.
            GameObject button = Make(string.Format("Button {0}(Stage)", i), root);
            button.AddComponent<uiBtnScale>();
            button.AddComponent<OpenOnClick>().target = story;
        }

        Make("run");
        Make("RM@run");
    }

    static void BuildPlay()
    {
        GameObject root = MakeUIRoot();
        GameObject panel = Make("Panel", root);
        panel.AddComponent<UISlider>();
        cHPmanager hp = panel.AddComponent<cHPmanager>();
        input keys = panel.AddComponent<input>();

        GameObject backMenu = Make("Menu (Back)", root);
        GameObject score = Make("Panel (Score)", root);
        TweenPosition tween = score.AddComponent<TweenPosition>();
        // The chained assignment parks both the panel and the tween's start at y 1000. The panel
        // stays there until the tween plays it toward the default to of (0, 0, 0) over half a
        // second.
        tween.from = score.transform.localPosition = new Vector3(0, 1000, 0);
        tween.duration = 0.5f;
        foreach (string label in new[] { "S2", "O2", "E2" })
        {
            Make(label, score).AddComponent<UILabel>();
        }
        GameObject life = Make("Sprite (up)", root);
        life.AddComponent<UISlider>();
        life.AddComponent<cLifeManager>();

        // The pop-up is built, then pulled out of the scene, so Find and messages skip it. Only
        // copies made by Instantiate, named "Score(Clone)", take part in play.
        GameObject popUp = Make("Score");
        popUp.AddComponent<UILabel>();
        Engine.Prefab(popUp);

        GameObject player = Make("RM");
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<BoxCollider>();
        tmpPlayer script = player.AddComponent<tmpPlayer>();
        // The player script and the HP manager share one Animator, so parameters set by either
        // land in the same dictionary.
        script.animator = hp.animator = animator;
        script.Panel = panel;
        script.goScore = keys.goScore = popUp;
        player.AddComponent<cScoremanager>();
        cGroundManager ground = player.AddComponent<cGroundManager>();
        // Nine ground tiles, which the grid check in the tests expects to cover the 3 by 3 cells
        // around the player.
        ground.trans = new Transform[9];
        for (int i = 0; i < 9; i++)
        {
            ground.trans[i] = Make("Ground " + i).transform;
        }
        // Three heads under the player, in the order that the tests pair with item tags item0 to
        // item2.
        Make("Pyramid_head", player);
        Make("Sphere_head", player);
        Make("cube_head", player);
        Make("Sky", player).AddComponent<lockSky>();

        Make("father");
        cEquipManager spawner = Make("Spawner").AddComponent<cEquipManager>();
        spawner.m_goEquip = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each prefab item i gets tag "item" + i before it leaves the scene. Clone copies the
            // tag, so spawned copies can be counted by type.
            GameObject item = spawner.m_goEquip[i] = Make("item" + i);
            item.tag = "item" + i;
            Engine.Prefab(item);
        }
        spawner.backMenu = hp.backMenu = backMenu;
    }

    /// <summary>
    /// Runs one typed command; a mistyped object or command is told and play goes on.
    /// </summary>
    public static void Run(string line)
    {
        // The command is the text before the first space, and words splits the rest on single
        // spaces. For "move RM/Sky 1 2 3", words is [RM/Sky, 1, 2, 3] and n is 4. The last three
        // words give the vector and the first n - 3 rejoin into the name, which keeps names with
        // spaces such as "Panel (Story)" whole.
        line = line.Trim();
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        string[] words = rest.Split(' ');
        int n = words.Length;
        try
        {
            switch (command)
            {
                case "":
                    break;
                case "click":
                    // A click is a release followed by OnClick, so a button shrunk by press
                    // springs back first.
                    GameObject button = Lookup(rest, false);
                    button.SendMessage("OnPress", false);
                    button.SendMessage("OnClick");
                    break;
                case "press":
                    Lookup(rest, false).SendMessage("OnPress", true);
                    break;
                case "touch":
                    // The named object's collider, or null if it has none, reaches the player's
                    // OnTriggerEnter. Outside the play scene the lookup of RM throws and its
                    // message is printed.
                    Collider other = Lookup(rest, false).GetComponent<Collider>();
                    Lookup("RM", false).SendMessage("OnTriggerEnter", other);
                    break;
                case "key":
                    // Enum.Parse throws for a name that KeyCode lacks. A parsed key is only queued
                    // and counts as pressed during the next frame.
                    Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                    break;
                case "wait":
                    // The frame count is seconds / deltaTime, rounded. "wait 2.1" runs 105 frames
                    // of 0.02 s, "wait 0.02" runs one, and anything under 0.01 runs none.
                    for (int i = (int)Math.Round(float.Parse(rest) / Time.deltaTime); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "move":
                case "turn":
                    Vector3 v3 = new Vector3(float.Parse(words[n - 3]), float.Parse(words[n - 2]), float.Parse(words[n - 1]));
                    Transform t = Lookup(string.Join(" ", words.Take(n - 3)), true).transform;
                    if (command == "move")
                    {
                        t.localPosition = v3;
                    }
                    else
                    {
                        t.eulerAngles = v3;
                    }
                    break;
                case "screen":
                    // Fewer than two numbers throw and are reported like any other bad command.
                    Screen.width = int.Parse(words[0]);
                    Screen.height = int.Parse(words[1]);
                    break;
                case "show":
                    Show(Lookup(rest, true));
                    break;
                default:
                    Console.WriteLine("unknown command " + command);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Finds an object as GameObject.Find does; show, move and turn see inactive ones too.
    /// </summary>
    static GameObject Lookup(string path, bool includeInactive)
    {
        GameObject go = Engine.Find(path, includeInactive);
        if (go == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return go;
    }

    /// <summary>
    /// Prints the object, then each component except Transform with its public fields and unindexed
    /// properties. Members declared on Object and Component, such as name, gameObject and tag, are
    /// left out.
    /// </summary>
    static void Show(GameObject go)
    {
        Transform t = go.transform;
        Console.WriteLine("{0}: active {1}, position {2}, scale {3}, rotation {4}", go.name, go.activeInHierarchy,
            t.localPosition, t.localScale, t.eulerAngles);
        foreach (Component c in go.components.Where(c => !(c is Transform)))
        {
            var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component))
                .Where(m => m is FieldInfo || (m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0))
                .Select(m => m.Name + " " + Format(m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Console.WriteLine("  {0}: {1}", c.GetType().Name, string.Join(", ", members));
        }
        if (t.children.Count > 0)
        {
            Console.WriteLine("  children: " + string.Join(", ", t.children.Select(child => child.gameObject.name)));
        }
    }

    static string Format(object value)
    {
        // A component value prints as its object's name. A destroyed object fails the bool
        // conversion and prints null.
        if (value is Component)
        {
            value = ((Component)value).gameObject;
        }
        if (value is UnityEngine.Object)
        {
            return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
        }
        if (value is IDictionary)
        {
            // Dictionary values print with plain ToString, so an Animator shows its parameters as
            // {hurt=True, RunLevel=1}.
            return "{" + string.Join(", ", ((IDictionary)value).Keys.Cast<object>().Select(k => k + "=" + ((IDictionary)value)[k])) + "}";
        }
        // Strings are left out here because they are sequences of chars. Other sequences are
        // printed item by item through Format.
        if (value is IEnumerable && !(value is string))
        {
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
