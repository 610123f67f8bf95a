// The start: a console host that plays the engine's part for the game's scripts. It builds a screen
// (menu, picker or game) from the real classes as a scene would, runs frames, passes the input typed on
// each line to the scripts, and prints what left the screen and then what shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program
{
    /// <summary>
    /// Each frame adds this many seconds, scaled by Time.timeScale, to Time.time. A wait divides by
    /// it: wait 1.25 runs 10 frames and wait 0.5 runs 4.
    /// </summary>
    public static float frame_time = 0.125f;
    /// <summary>
    /// Maps the level name a script loads to the screen to build. A load by index arrives as its
    /// digits, so LoadLevel(0) becomes "0" and opens the menu. A name that is not a key throws
    /// KeyNotFoundException in run.
    /// </summary>
    static Dictionary<string, string> screens = new Dictionary<string, string> {
        { "0", "menu" }, { "Mainmenu", "menu" }, { "mainmenu", "menu" },
        { "highyway", "game" }, { "city demo", "game" }, { "Level 9", "game" }, { "final 26", "game" } };
    /// <summary>
    /// The mouse verbs a line can start with, mapped to the message sent to each script on the
    /// target.
    /// </summary>
    static Dictionary<string, string> mouse = new Dictionary<string, string> {
        { "hover", "OnMouseEnter" }, { "click", "OnMouseUp" }, { "leave", "OnMouseExit" } };
    // What the scene wires into the scripts' public fields, by field name.
    static Dictionary<string, object> parts;
    /// <summary>
    /// Counts the textured objects made since the screen opened. Each one gets the next
    /// 10-pixel-wide column, so insets never overlap and a touch at one object's centre hits only
    /// that object.
    /// </summary>
    static int place;

    public static void Main(string[] args)
    {
        // --android may appear anywhere in args. The first other argument names the screen, and
        // menu is the default.
        Application.platform = args.Contains("--android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        open(args.FirstOrDefault(a => a != "--android") ?? "menu");
        // Lines are read until input ends or something sets Engine.quit, such as Application.Quit
        // or an unknown screen.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null; ) input(line);
    }

    public static void open(string screen)
    {
        // Dropping the objects and coroutines stops the old screen's scripts. Time, Time.timeScale
        // and PlayerPrefs are not reset here and carry over into the new screen.
        Engine.clear();
        // A touch that loaded the level ends with the old screen.
        Input.touches = new Touch[0];
        // Resetting the counter makes the new screen's columns start at x 0 again.
        place = 0;
        // Rebuilt for each screen. The normal and selected textures and the click clip are shared
        // by every button.
        parts = new Dictionary<string, object> { { "normal_texture", tex("normal") }, { "selectr_texture", tex("selected") },
            { "btn_sound", new AudioClip { name = "click" } } };
        // Made first, so it takes column 0. It is then stored under both field names so scripts
        // that use either spelling receive it.
        var loading = make("loading", null, "loading");
        loading.active = false;
        parts["Loaing_window"] = parts["Loading_window"] = loading;
        if (screen == "menu") menu();
        else if (screen == "picker") picker();
        else if (screen == "game") game();
        else
        {
            // An unknown screen prints a line and stops the main loop.
            Engine.say("no screen " + screen);
            Engine.quit = true;
            return;
        }
        Engine.say("screen " + screen);
        // One frame runs so every script gets Start before the first typed line, and the opening
        // screen is printed.
        run(1);
    }

    // hover, click, leave, touch or lift NAME; lift off; key escape; wait SECONDS.
    public static void input(string line)
    {
        line = line.Trim();
        // The verb is split from the rest, so "click Back_Mainmenu" gives the verb click and the
        // target Back_Mainmenu. find also returns hidden objects, and null when no object has the
        // name.
        var words = line.Split(new[] { ' ' }, 2);
        var what = words.Length > 1 ? words[1] : "";
        var target = find(what);
        bool android = Application.platform == RuntimePlatform.Android;
        if (words[0] == "wait")
        {
            // Frames are the seconds divided by frame_time and rounded: wait 0.3 gives 2.4, which
            // rounds to 2. Text that is not a number throws FormatException.
            run((int)Math.Round(float.Parse(what, CultureInfo.InvariantCulture) / frame_time));
            return;
        }
        // The key counts as down for the next frame only, because run clears it after each frame.
        if (line == "key escape") Input.keys_down.Add(KeyCode.Escape);
        else if (line == "lift off") Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(-10, -10) } };
        else if (!mouse.ContainsKey(words[0]) && words[0] != "touch" && words[0] != "lift")
        {
            Engine.say("unknown input " + line);
            return;
        }
        else if (target == null || !shows(target))
        {
            // A missing or hidden target runs no frame either.
            Engine.say(what + " does not show");
            return;
        }
        else if (mouse.ContainsKey(words[0])) Engine.send(target, mouse[words[0]]);
        else
        {
            // On Android the engine raises the mouse calls from a touch on the object too.
            bool began = words[0] == "touch";
            // The touch lands at the target's inset centre so that HitTest on that GUITexture
            // succeeds. The target must have a GUITexture, or centre throws.
            Input.touches = new[] { new Touch { phase = began ? TouchPhase.Began : TouchPhase.Ended, position = centre(target) } };
            // On Android, a touch that begins also enters the object; a lift sends the up message
            // and then the exit.
            if (android && began) Engine.send(target, "OnMouseEnter");
            if (android && !began)
            {
                Engine.send(target, "OnMouseUp");
                Engine.send(target, "OnMouseExit");
            }
        }
        // One frame lets the scripts see the input.
        run(1);
    }

    // Runs frames until a level load or quit, prints the screen, then opens the level's screen.
    static void run(int frames)
    {
        // The loop stops early once a script loads a level or quits, dropping the rest of the
        // wait. Touches and keys are cleared after each frame, so each one is seen in one frame
        // only.
        for (int i = 0; i < frames && Engine.level == null && !Engine.quit; i++)
        {
            Engine.frame(frame_time);
            Input.touches = new Touch[0];
            Input.keys_down.Clear();
        }
        // Showing objects print in scene order as name, texture name, quoted text and position,
        // plus the y angle for objects with ratation. The hidden-at-first loading window prints as
        // "  loading loading (0, 0, 0)" once shown.
        foreach (var g in Engine.objects.Where(shows))
        {
            var t = g.GetComponent<GUITexture>();
            var x = g.GetComponent<GUIText>();
            Engine.say("  " + g.name + (t != null ? " " + t.texture.name : "") + (x != null ? " \"" + x.text + "\"" : "") + " " + g.transform.position
                + (g.GetComponent<ratation>() != null ? " turned " + g.transform.eulerAngles.y : ""));
        }
        // Opening the next screen clears this one and runs its first frame, which may load again
        // in turn.
        if (Engine.level != null && !Engine.quit) open(screens[Engine.level]);
    }

    public static GameObject find(string name)
    {
        return Engine.objects.FirstOrDefault(g => g.name == name);
    }

    // Active with its parents, and a GUITexture only while enabled.
    public static bool shows(GameObject g)
    {
        var t = g.GetComponent<GUITexture>();
        return g.activeInHierarchy && (t == null || t.enabled);
    }

    static Vector2 centre(GameObject g)
    {
        // An inset of (20, 0, 10, 10) gives the centre (25, 5).
        var area = g.GetComponent<GUITexture>().pixelInset;
        return new Vector2(area.x + area.width / 2, area.y + area.height / 2);
    }

    static Texture2D tex(string name)
    {
        return new Texture2D { name = name };
    }

    static Texture2D[] textures(string name, int first, int count)
    {
        // textures("car{0}_info", 1, 3) gives car1_info, car2_info and car3_info.
        return Enumerable.Range(first, count).Select(i => tex(string.Format(name, i))).ToArray();
    }

    // An object, with a GUITexture in its own screen area where it shows a texture.
    static GameObject make(string name, GameObject parent = null, string texture = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (texture != null)
        {
            var t = g.AddComponent<GUITexture>();
            t.texture = tex(texture);
            // The third textured object on a screen gets Rect(20, 0, 10, 10).
            t.pixelInset = new Rect(place++ * 10, 0, 10, 10);
        }
        return g;
    }

    /// <summary>
    /// Wiring happens at creation, so the script only gets parts set before this call.
    /// </summary>
    static T button<T>(string name, GameObject parent = null) where T : MonoBehaviour, new()
    {
        var g = make(name, parent, "normal");
        g.AddComponent<AudioSource>().clip = (AudioClip)parts["btn_sound"];
        var s = g.AddComponent<T>();
        wire(s);
        return s;
    }

    // Sets each public field that the object itself or the scene's parts have a fitting value for.
    static void wire(MonoBehaviour s)
    {
        // The object's own components win over parts of the same name. Both btn_gui and btns_gui
        // receive the object's GUITexture.
        var own = new Dictionary<string, object> {
            { "audio_source", s.GetComponent<AudioSource>() }, { "btn_gui", s.GetComponent<GUITexture>() }, { "btns_gui", s.GetComponent<GUITexture>() } };
        foreach (var f in s.GetType().GetFields())
        {
            object v;
            // A field is set only when a value exists and fits its type. Null values never fit, so
            // a missing component leaves the field as it was.
            if ((own.TryGetValue(f.Name, out v) || parts.TryGetValue(f.Name, out v)) && f.FieldType.IsInstanceOfType(v)) f.SetValue(s, v);
        }
    }

    static void menu()
    {
        var cars_panel = make("select_cars");
        var scene_panel = make("select_scene");
        // The scene panel starts hidden, and its buttons with it, until Select_scene swaps the
        // panels.
        scene_panel.active = false;
        parts["select_cars"] = cars_panel;
        parts["select_scene"] = scene_panel;
        // Each button is named after its Status value; btn is set after wiring.
        foreach (var s in new[] { Status.select_car, Status.Start, Status.Rate, Status.More, Status.Facebook, Status.Share })
            button<Menu>("" + s).btn = s;
        // Set before the sound button so that wiring gives it both textures.
        parts["btns_texture"] = new[] { tex("sound_on"), tex("sound_off") };
        button<btns_sound>("sound");
        make("ad_sharedata").AddComponent<ad_sharedata>();

        var cars = new GameObject[3];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = make("car" + (i + 1), cars_panel);
            cars[i].AddComponent<ratation>();
            // Only the first car shows at start.
            cars[i].active = i == 0;
        }
        parts["cars"] = cars;
        // The shop's textures and objects are stored before its buttons are made so that wiring
        // fills them.
        parts["Tex_car_in"] = textures("car{0}_info", 1, 3);
        parts["tex_price"] = textures("car{0}_price", 1, 3);
        parts["tex_buyed"] = tex("bought");
        parts["GUI_car_info"] = make("car_info", cars_panel, "car1_info").GetComponent<GUITexture>();
        parts["lock_g"] = parts["lock_"] = make("lock", cars_panel, "lock");
        parts["gui_price"] = parts["car_price"] = make("price", cars_panel, "bought").GetComponent<GUITexture>();
        parts["text_total"] = make("coins", cars_panel).AddComponent<GUIText>();
        parts["shop_type"] = "car";
        // Prices by car index: car 1 is free, car 2 costs 500 and car 3 costs 1000.
        parts["price"] = new[] { 0, 500, 1000 };
        var play = button<Menu>("play", cars_panel);
        play.btn = Status.Select_scene;
        parts["play_g"] = parts["start_"] = play.gameObject;
        var shop = button<buy>("buy", cars_panel);
        shop.tex_price = tex("bought");
        parts["buy_g"] = shop.gameObject;
        var next = button<arrow_cars>("Next", cars_panel);
        var back = button<arrow_cars>("Back", cars_panel);
        back.btn = Arrows.Back;
        parts["gui_next"] = next.GetComponent<GUITexture>();
        parts["gui_back"] = back.GetComponent<GUITexture>();
        // The arrows are wired again now that gui_next and gui_back exist. Back's btn stays set,
        // because no part is named btn.
        wire(next);
        wire(back);

        foreach (var s in new[] { Status.city_envirnment, Status.highway_envirnment, Status.Back_selectlevel })
            button<Menu>("" + s, scene_panel).btn = s;
    }

    static void picker()
    {
        var window = make("level_window");
        // Every clip lasts 0.5 seconds, which is 4 frames.
        var clips = window.AddComponent<Animation>().clips;
        foreach (var c in new[] { "selection_l_in", "selection_l_out", "selection_r_in", "selection_r_out" }) clips[c] = 0.5f;
        parts["_level_window"] = window;
        parts["Portion_gui"] = make("page", window, "page1").GetComponent<GUITexture>();
        parts["portion_Texture"] = textures("page{0}", 1, 5);
        parts["star_Texture"] = textures("stars{0}", 0, 4);
        var numbers = new GUIText[16];
        var stars = new GUITexture[16];
        var locks = new GameObject[16];
        // Each of the 16 slots is a levelno button numbered 1 to 16, with number, stars and lock
        // children. The arrays hold these in slot order.
        for (int i = 0; i < 16; i++)
        {
            var name = "level" + (i + 1);
            var slot = button<levelno>(name, window);
            slot.LevelIndex = i + 1;
            numbers[i] = make(name + "_no", slot.gameObject).AddComponent<GUIText>();
            stars[i] = make(name + "_stars", slot.gameObject, "stars0").GetComponent<GUITexture>();
            locks[i] = make(name + "_lock", slot.gameObject, "lock");
        }
        parts["levelno_gui"] = numbers;
        parts["star_gui"] = stars;
        parts["lock_"] = locks;
        // The slots start first, before the arrows save the first-run unlock count.
        var next = button<arrow>("Next", window);
        next.animation_Status = Animation_status.l_animation_out;
        var back = button<arrow>("Back", window);
        back.btn = Arrow.Back;
        // This button sits outside the level window.
        button<Menu>("Back_Mainmenu").btn = Status.Back_Mainmenu;
    }

    static void game()
    {
        var play = make("play_window");
        var pause = make("pause_window");
        pause.active = false;
        parts["Play_window"] = play;
        parts["window_Pause"] = pause;
        var start = make("start_position");
        // From this start, the Fire test expects the ball at (2, 6, 18).
        start.transform.position = new Vector3(2, 1, 3);
        parts["start_position"] = start.transform;
        // The ball is a prefab: it is not in the scene until Fire spawns a copy.
        var ball = make("Ball");
        // Outside Engine.objects the template runs no script, never prints and cannot be found,
        // while parts still hands it to the scripts.
        Engine.objects.Remove(ball);
        parts["Ball"] = ball;
        foreach (var p in new[] { sPause.Pause, sPause.Fire, sPause.Resume, sPause.Mainmenu, sPause.Replay, sPause.Next })
            button<PauseMenu>("" + p, p == sPause.Pause || p == sPause.Fire ? play : pause).btn = p;
    }
}
