// The host: does the engine's part for the game's scripts. It builds each scene's objects, runs frames of 1/60 s,
// takes from standard input a number of seconds to wait or the name of an object to tap, and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Maps a scene name to the code that builds its objects; Engine.Load runs the builder while
    /// loading is set, so components added here get Awake and OnEnable only once the whole scene
    /// exists.
    /// </summary>
    static readonly Dictionary<string, Action> Scenes = new()
    {
        ["zhonggao"] = () =>
        {
            Add("zhonggao").AddComponent<zhonggao>();
            Add("UIData").AddComponent<UIData>();
            Add("AppMetrica").AddComponent<MetricaGameObject>();
        },
        ["PreLoadLevel"] = () => Add("PreLoadLevel").AddComponent<PreLoadLevel>(),
        ["MainMenu"] = BuildMainMenu,
        ["CFX_Demo"] = BuildCfxDemo,
    };

    public static void Main(string[] args)
    {
        // With no argument the scene zhonggao is built, and one frame runs before the first print,
        // so every script's Start and first Update have already run.
        Start(args.Length > 0 ? args[0] : "zhonggao");
        Engine.Frame();
        Console.Write(Screen());
        // Reads until standard input ends, and prints the screen again after every line, even one
        // that matched nothing.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Step(line.Trim());
            Console.Write(Screen());
        }
    }

    public static void Start(string scene)
    {
        // Engine.Load looks the name up in this table, so it must be set first; an unknown name
        // builds nothing and leaves only objects kept across loads.
        Engine.Scenes = Scenes;
        Engine.Load(scene);
    }

    public static void Run(float seconds)
    {
        // Seconds become a whole number of 1/60 s frames: 0.5 s gives 30 frames, 1.9 s gives 114,
        // and anything under about 0.0083 s gives none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    /// <summary>A line of input: the name of an object on screen to tap, then half a second, or seconds to wait.
    /// A shop item is named by its number, so a name on screen comes first.</summary>
    public static void Step(string line)
    {
        // Several panels hold objects of the same name, such as b_back or the items 1 to 3; only
        // objects on screen count, and the first in creation order wins.
        var target = OnScreen().FirstOrDefault(g => g.name == line);
        if (target != null)
        {
            // Engine.Frame clears the tap at its end, so only the first of the 30 frames run by
            // Run(0.5f) sees it.
            Engine.Tap(Camera.main.WorldToScreenPoint(target.transform.position));
            Run(0.5f);
        }
        else if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Run(seconds);
        else Console.WriteLine(line + " is not on screen");
    }

    public static string Screen()
    {
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (var g in OnScreen())
        {
            screen.Append(g.name + " " + Format(g.transform.position, double.MaxValue));
            // Rotation is wrapped at 360 and left out when it is all zero.
            var rotation = Format(g.transform.eulerAngles, 360);
            if (rotation != "(0.0, 0.0, 0.0)") screen.Append(" rot " + rotation);
            var text = g.GetComponent<TextMesh>();
            // Object's bool conversion is false for a missing or destroyed component; a text never
            // set prints as "", since AddComponent fills unset public strings with an empty
            // string.
            if (text) screen.Append(" \"" + text.text + "\"");
            var sprite = g.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite) screen.Append(" sprite " + sprite.name);
            screen.Append('\n');
        }
        return screen.ToString();
    }

    static List<GameObject> OnScreen()
    {
        var camera = Camera.main;
        // Without an active camera tagged MainCamera nothing is listed or tappable, as in zhonggao
        // as built here.
        if (!camera) return new List<GameObject>();
        return Engine.Objects.Where(g => g.activeInHierarchy).Where(g =>
        {
            var p = camera.WorldToScreenPoint(g.transform.position);
            // With the camera at z -10 and orthographicSize 10, this keeps world x within ±5.625
            // and y within ±10 in front of it, so panels placed at x 100 or more are off screen.
            return p.x >= 0 && p.x <= 720 && p.y >= 0 && p.y <= 1280 && p.z >= 0;
        }).ToList();
    }

    /// <summary>
    /// Each axis is rounded to one decimal, then wrapped by modulo, and adding 0.0 turns -0.0 into
    /// 0.0; an angle of 359.96 rounds to 360.0 and prints as 0.0.
    /// </summary>
    static string Format(Vector3 v, double modulo) => "(" + string.Join(", ", new[] { v.x, v.y, v.z }
        .Select(c => (Math.Round(c, 1) % modulo + 0.0).ToString("F1", CultureInfo.InvariantCulture))) + ")";

    static void BuildMainMenu()
    {
        // The splash scene's AppMetrica is kept across loads; started here directly, the menu brings its own.
        if (!GameObject.Find("AppMetrica")) Add("AppMetrica").AddComponent<MetricaGameObject>();
        Add("UIData").AddComponent<UIData>();
        AddCamera();
        var menu = Add("MainMenu").transform;
        menu.gameObject.AddComponent<MainMenu>();
        menu.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };

        var main = Add("main", menu).transform;
        Add("t_record", main, 0, 8).AddComponent<TextMesh>();
        Add("t_gold", main, 0, 6.5f).AddComponent<TextMesh>();
        Add("button_bow", main, -3, 4).AddComponent<SpriteRenderer>();
        Add("button_arrow", main, 3, 4).AddComponent<SpriteRenderer>();
        Button("b_bow", main, -3, 2);
        Button("b_arrow", main, 3, 2);
        Button("b_play1", main, 0, 0);
        Button("b_shop", main, 0, -2.5f);
        Button("b_watchvideoGold", main, 0, -5);

        Shop(menu, "bows", 100, "bow", "Wooden bow", "Hunting bow", "Long bow");
        Shop(menu, "arrows", 200, "arrow", "Wooden arrow", "Steel arrow", "Fire arrow");

        var shop = Add("shop", menu, 300).transform;
        string[] products = { "removeads", "gold5000", "gold20000", "gold50000" };
        // Products stack at y 6, 3, 0 and -3, tagged button_item, with a 4 x 2 box.
        for (int i = 0; i < products.Length; i++) Button(products[i], shop, 0, 6 - 3 * i, "button_item", 4, 2).AddComponent<OnIAPitem>();
        Button("b_back", shop, 0, -8);

        var play = Add("play", menu, 400).transform;
        Add("t_record2", play, 0, 4).AddComponent<TextMesh>();
        Button("b_play", play, 0, 0);
        Button("b_watchvideo", play, 0, 7.57f);
        Button("b_back", play, 0, -8);

        Add("startCoins").AddComponent<RewardedVideo>();
        Add("getGold").AddComponent<RewardedVideo>();
    }

    /// <summary>A panel of three items costing 0, 200 and 300, each with its price, name and icon.</summary>
    static void Shop(Transform menu, string panel, float x, string prefix, params string[] names)
    {
        var p = Add(panel, menu, x).transform;
        Add("select_" + prefix, p).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "select" };
        for (int i = 0; i < 3; i++)
        {
            // Items are named 1, 2 and 3 and stacked at y 6, 1.5 and -3; names needs at least
            // three entries or indexing throws.
            var item = Button((i + 1).ToString(), p, 0, 6 - 4.5f * i, "button_item", 5, 4);
            var shopItem = item.AddComponent<OnShopItem>();
            shopItem.names = names[i];
            shopItem.cost = new[] { 0, 200, 300 }[i];
            shopItem.PlayerPrefsPrefix = prefix;
            shopItem.SelectSpriteName = "select_" + prefix;
            Add("cost", item.transform, 1, -0.8f).AddComponent<TextMesh>();
            Add("name", item.transform, 1, 0.8f).AddComponent<TextMesh>();
            Add("bow_ico", item.transform, -1.5f).AddComponent<SpriteRenderer>().sprite = new Sprite { name = prefix + (i + 1) };
        }
        Button("b_back", p, 0, -8.5f);
    }

    static void BuildCfxDemo()
    {
        var center = Add("center");
        AddCamera().AddComponent<CFX_Demo_RotateCamera>().rotationCenter = center.transform;

        var loop = Add("loop", null, -3, 3);
        loop.AddComponent<CFX_AutoStopLoopedEffect>().GetComponent<ParticleSystem>().startLifetime = 1;
        loop.AddComponent<CFX_Demo_Translate>().speed = 1;
        loop.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;

        // A one-shot burst: emission ends 1 s after OnEnable and particles live 1 s more, so
        // IsAlive turns false 2 s after the scene loads.
        var burst = Add("burst", null, 3, 3).AddComponent<CFX_AutoDestructShuriken>().GetComponent<ParticleSystem>();
        burst.loop = false;
        burst.duration = 1;
        burst.startLifetime = 1;

        Add("spinner", null, -3, -3).AddComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);

        var spark = Add("spark", null, 3, 5);
        spark.AddComponent<CFX_Demo_RandomDir>();
        var translate = spark.AddComponent<CFX_Demo_RandomDirectionTranslate>();
        translate.speed = 1;
        translate.gravity = true;
    }

    static GameObject AddCamera()
    {
        var camera = Add("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 10;
        return camera;
    }

    static GameObject Add(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Button(string name, Transform parent, float x, float y, string tag = "button", float width = 3, float height = 1.5f)
    {
        var button = Add(name, parent, x, y);
        button.tag = tag;
        // The stub's Physics2D.Raycast hits when the tap lies within half this size, scaled by
        // localScale, of the object's world position.
        button.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return button;
    }
}
