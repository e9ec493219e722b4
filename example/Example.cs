// The example does the engine's part: it makes the assets, builds the Menu and Game scenes in
// code, runs frames, turns typed commands into input and clicks, and prints what the screen shows.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Each slot of a skin's sprites array gets a sprite named after the skin and the fruit type
    /// cast from the slot's index.
    /// </summary>
    public static readonly Skin[] skins = { MakeSkin("Fruits"), MakeSkin("Planets") };
    public static readonly GameObject[] fruits = MakeFruits("", true);
    public static readonly GameObject[] heldFruits = MakeFruits("held ", false);
    /// <summary>
    /// The preview is never put under a scene root, so it stays out of Engine.Scene and only serves
    /// as the prefab that SkinPreviewMenu is given below.
    /// </summary>
    static readonly GameObject preview = MakePreview();

    /// <summary>
    /// This runs on the first access to Example, so the builders exist before any frame applies a
    /// load; a scene name with no builder would throw KeyNotFoundException at that frame's end.
    /// </summary>
    static Example()
    {
        SceneManager.builders["Menu"] = BuildMenu;
        SceneManager.builders["Game"] = BuildGame;
    }

    public static void Main()
    {
        // LoadScene only marks the scene as pending: the first waited frame builds the menu at its
        // end, and the second runs the scripts' Start.
        SceneManager.LoadScene("Menu");
        System.Console.WriteLine(Command("wait 2"));
        // Stops once Application.Quit has been called or when input ends and ReadLine gives null.
        while (!Application.quitCalled && System.Console.ReadLine() is string line)
        {
            System.Console.WriteLine(Command(line));
        }
    }

    static Skin MakeSkin(string name)
    {
        var skin = new Skin { name = name };
        for (int i = 0; i < skin.sprites.Length; i++)
        {
            skin.sprites[i] = new Sprite { name = name + " " + (FruitCollision.FruitType)i };
        }
        return skin;
    }

    // One prefab per fruit type, growing in size; held fruits neither collide nor end the game.
    static GameObject[] MakeFruits(string prefix, bool physical) => Enumerable.Range(0, 11).Select(i =>
    {
        var fruit = new GameObject(prefix + (FruitCollision.FruitType)i);
        // Type 0 is 0.5 wide and type 10 is 3.0, so the engine's collider radius runs from 0.25 to
        // 1.5.
        float size = 0.5f + 0.25f * i;
        fruit.transform.localScale = new Vector3(size, size, 1);
        fruit.AddComponent<SpriteRenderer>();
        if (physical)
        {
            fruit.tag = "Fruit";
            fruit.AddComponent<Rigidbody2D>();
            fruit.AddComponent<Collider2D>();
            fruit.AddComponent<FruitCollision>().type = (FruitCollision.FruitType)i;
            fruit.AddComponent<FruitGameover>();
        }
        return fruit;
    }).ToArray();

    static GameObject MakePreview()
    {
        var skinPreview = new GameObject("Skin preview");
        skinPreview.AddComponent<Button>();
        Child("Preview image", skinPreview).AddComponent<Image>();
        Child("Preview name", skinPreview).AddComponent<TMP_Text>();
        return skinPreview;
    }

    static GameObject Child(string name, GameObject parent, float x = 0, float y = 0)
    {
        var obj = new GameObject(name);
        // Assigning parent afterwards keeps localPosition, so x and y end up relative to the
        // parent.
        obj.transform.localPosition = new Vector3(x, y, 0);
        if (parent == null) Engine.roots.Add(obj);
        else obj.transform.parent = parent.transform;
        return obj;
    }

    static GameObject Root(string name, float x = 0, float y = 0) => Child(name, null, x, y);

    static UnityEvent AddButton(string label, GameObject parent)
    {
        GameObject button = Child(label + " button", parent);
        // This text is what a click command matches against.
        Child(label + " label", button).AddComponent<TMP_Text>().text = label;
        return button.AddComponent<Button>().onClick;
    }

    public static void BuildMenu()
    {
        GameObject menu = Root("Menu");
        GameObject panel = Root("Skins panel");
        MenuButtons buttons = menu.AddComponent<MenuButtons>();
        SkinPreviewMenu previews = menu.AddComponent<SkinPreviewMenu>();
        previews.skins = skins;
        previews.prefab = preview;
        previews.grid = Child("Grid", panel).transform;
        buttons.skinSelector = panel;
        buttons.selectedSkinText = Root("Selected skin").AddComponent<TMP_Text>();
        AddButton("Play", null).AddListener(buttons.PlayButton);
        AddButton("Skins", null).AddListener(buttons.OpenSkinsButton);
        AddButton("Quit", null).AddListener(buttons.QuitButton);
        AddButton("Close", panel).AddListener(buttons.CloseSkinsButton);
        // Engine.Scene skips inactive objects and their children, so the panel's Close button and
        // previews cannot be clicked or printed until the panel is activated.
        panel.SetActive(false);
    }

    public static void BuildGame()
    {
        // Added first, so that the first held fruits already wear the chosen skin.
        Root("Skin selector").AddComponent<SkinSelector>().skins = skins;
        GameObject circle = Root("Fruit circle");
        circle.AddComponent<ChangeUISkin>().skinImages =
            Enumerable.Range(0, 11).Select(i => Child("Image " + i, circle).AddComponent<Image>()).ToArray();

        GameObject cloud = Root("Cloud", 0, 4);
        cloud.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "cloud" };
        cloud.AddComponent<Rigidbody2D>();
        CloudMovement movement = cloud.AddComponent<CloudMovement>();
        FruitDrop drop = cloud.AddComponent<FruitDrop>();
        // The chained assignment hands one holder transform to both scripts; as a child half a
        // unit below the cloud, it follows the cloud's position.
        movement.fruitHolder = drop.dropFruitTransf = Child("Fruit holder", cloud, 0, -0.5f).transform;
        movement.wallLeft = Root("Left wall", -3, 0).transform;
        // The walls at x = -3 and 3 and safeDistance 0.1 are the figures the wall test uses to
        // work out the holder's stopping point.
        movement.wallRight = Root("Right wall", 3, 0).transform;
        movement.moveSpeed = 5;
        movement.safeDistance = 0.1f;
        drop.fruitList = heldFruits;
        drop.nextFruitTransf = Root("Next fruit", 4, 4).transform;
        drop.dropCooldown = 0.5f;

        SpawnerManager spawner = Root("Spawner").AddComponent<SpawnerManager>();
        spawner.fruitList = fruits;
        spawner.randomSpreadX = 0.05f;
        GameObject score = Root("Score");
        UpdateScore updateScore = score.AddComponent<UpdateScore>();
        updateScore.scoreText = Child("Score text", score).AddComponent<TMP_Text>();
        updateScore.scoreText.text = "0";
        updateScore.pbText = Child("Best score text", score).AddComponent<TMP_Text>();
        GameObject gameover = Root("Gameover");
        GameoverManager manager = gameover.AddComponent<GameoverManager>();
        manager.gameoverScreen = Child("Gameover screen", gameover);
        AddButton("Restart", manager.gameoverScreen).AddListener(manager.RestartGame);
        manager.gameoverScreen.SetActive(false);
        GameObject sound = Root("Sound");
        SoundPlayer soundPlayer = sound.AddComponent<SoundPlayer>();
        soundPlayer.src = sound.AddComponent<AudioSource>();
        soundPlayer.mergeSound = new AudioClip { name = "merge" };
        Root("Merge impact").AddComponent<MergeImpact>();
    }

    // Runs one typed command and its frames, then returns what the screen shows.
    public static string Command(string line)
    {
        // A limit of two keeps spaces inside the argument, so a multi-word label stays whole; a
        // blank line gives the single word "" and ends in the default case.
        string[] words = line.Trim().Split(' ', 2);
        int frames = 0;
        switch (words[0])
        {
            case "click" when words.Length == 2:
                // Only active objects are searched, in scene order; the first button whose own or
                // first descendant TMP_Text reads exactly the argument wins.
                Button button = Engine.Scene().Select(o => o.GetComponent<Button>())
                    .FirstOrDefault(b => b != null && b.gameObject.GetComponentInChildren<TMP_Text>()?.text == words[1]);
                if (button == null) return "No active button reads " + words[1];
                button.onClick.Invoke();
                // The click's frame, and the next, in which a scene that it loads starts.
                Frames(2);
                break;
            // The guard covers both words; an unparsable count makes the command unreadable, and a
            // negative count runs no frames.
            case "left" or "right" when words.Length == 2 && int.TryParse(words[1], out frames):
                Input.axes["Horizontal"] = words[0] == "left" ? -1 : 1;
                Frames(frames);
                Input.axes.Clear();
                break;
            case "drop" when words.Length == 1:
                // The engine clears buttonsDown at the end of each frame, so the press is seen in
                // this frame only.
                Input.buttonsDown.Add("Jump");
                Frames(1);
                break;
            case "wait" when words.Length == 2 && int.TryParse(words[1], out frames):
                Frames(frames);
                break;
            default:
                return "Cannot read: " + line;
        }
        return Screen();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// One line per TMP_Text, SpriteRenderer or Image, in scene order; other components give null
    /// and are filtered out. A renderer with sprite "cloud" on Cloud at (0, 4) prints "Cloud:
    /// sprite cloud at (0.00, 4.00)".
    /// </summary>
    static string Screen() => string.Join("\n", Engine.Scene().SelectMany(o => o.GetComponents<Component>().Select(c => c switch
    {
        TMP_Text text => $"{o.name}: {text.text}",
        SpriteRenderer renderer => $"{o.name}: sprite {renderer.sprite?.name} at ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})",
        Image image => $"{o.name}: image {image.sprite?.name}",
        _ => null
    })).Where(l => l != null));
}
