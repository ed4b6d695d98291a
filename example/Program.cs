// The start: does Unity's part. It builds the scene as the Unity scene and prefabs would hold it,
// loads it, then reads one command a line (click LABEL, press LABEL, release LABEL, wait SECONDS)
// and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Must come before any Run or Screen call, because uiRoot and the singletons that Screen reads
// exist only once Load has built and woken the scene.
Scene.Load();
Console.WriteLine(Scene.Screen());
// Reads until end of input, where ReadLine gives null; each non-blank line is one command,
// followed by the updated screen.
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    Scene.Run(line);
    Console.WriteLine(Scene.Screen());
}

public static class Scene
{
    /// <summary>
    /// Seconds per frame, 0.02; wait uses it to turn seconds into a frame count, so wait 1 runs 50
    /// frames.
    /// </summary>
    public const float FrameTime = 1f / 50;
    /// <summary>
    /// Set only by Build; Run searches for buttons under it and Screen reads its child windows.
    /// </summary>
    static GameObject uiRoot;

    /// <summary>
    /// Loads the scene and runs its first frame, where the scripts' Start methods run.
    /// </summary>
    public static void Load()
    {
        // LoadScene destroys what a previous load left, runs Build without sending messages, then
        // wakes what Build made; the tests call Load again this way for a fresh start.
        Engine.LoadScene(Build);
        Engine.Step(FrameTime);
    }

    static void Build()
    {
        uiRoot = new GameObject("UI Root");
        UIRootCtrl root = uiRoot.AddComponent<UIRootCtrl>();

        // Each button sends its message to the window object; a name with no matching method on
        // the window's components does nothing.
        root.MainMenuWnd = Window<WndMainMenu>("MainMenuWnd", ("Start", "StartClicked"), ("More games", "MoreGamesClicked"));

        root.LevelSelectWnd = Window<LevelSelectWnd>("LevelSelectWnd");
        LevelListBuilder builder = root.LevelSelectWnd.AddComponent<LevelListBuilder>();
        builder.uiGrid = Child("Grid", root.LevelSelectWnd).AddComponent<UIGrid>();
        // OneItem is the template for one level entry; it sits beside the grid, not in it, and is
        // deactivated below, so neither Screen nor the click search ever sees it.
        builder.OneItem = Child("OneLevel", root.LevelSelectWnd);
        GridItemSetuper setuper = builder.OneItem.AddComponent<GridItemSetuper>();
        setuper.BlockedSprite = Child("Blocked", builder.OneItem);
        setuper.UnBlockedSprite = Child("UnBlocked", builder.OneItem);
        setuper.LevelNumLabel = Child("Label", builder.OneItem).AddComponent<UILabel>();
        builder.OneItem.AddComponent<LevelListLevelClick>().ItemRoot = setuper;
        setuper.ButtonToLoadLevel = builder.OneItem.AddComponent<UIButton>();
        // The entry's button targets the entry itself, so LevelSelectedClick reaches the entry's
        // own components, among them LevelListLevelClick, which holds the entry's setuper.
        setuper.ButtonToLoadLevel.target = builder.OneItem;
        setuper.ButtonToLoadLevel.onClick = "LevelSelectedClick";
        builder.OneItem.SetActive(false);
        Button(root.LevelSelectWnd, "Back", "BackPressed");
        Button(root.LevelSelectWnd, "More games", "MoreGamesPressed");

        GameObject play = root.GamePlayWnd = Window<WndGameplay>("GamePlayWnd");
        // LevelCtrl lives outside the UI Root, so switching windows never deactivates it and
        // Screen never lists it.
        LevelCtrl levels = new GameObject("LevelCtrl").AddComponent<LevelCtrl>();
        levels.CurrentLevelTextGUI = Child("LevelNum", play).AddComponent<UILabel>();
        levels.ResetLevelButton = Button(play, "Reset", "ResetPressed");
        // Control buttons have no click message, so click on them does nothing; press and release
        // send the paired messages, so holding a control is press, wait, release.
        Button(play, "Gas", null, "AcceleratePressed", "AcelerateReleased");
        Button(play, "Brake", null, "BrakePressed", "BrakeReleased");
        Button(play, "Left", null, "TorqLeftPressed", "TorqLeftReleased");
        Button(play, "Right", null, "TorqRightPressed", "TorqRightReleased");
        Button(play, "Jump", null, "JumpPressed", "JumpReleased");

        (string, string) levelsButton = ("Levels", "SelectLevelClicked"), menuButton = ("Menu", "MainMenuClicked"), moreButton = ("More games", "MoreGamesClicked");
        root.LevelFailWnd = Window<WndLevelFail>("LevelFailWnd", ("Restart", "RestartClicked"), levelsButton, menuButton, moreButton);
        root.LevelWinWnd = Window<WndLevelWin>("LevelWinWnd", ("Next", "NextLevelClicked"), levelsButton, menuButton, moreButton);
        // Uses the same script as the level-win window but has no Next button.
        root.GameWinWnd = Window<WndLevelWin>("GameWinWnd", levelsButton, menuButton, moreButton);
        // Has no script or buttons; it is only one more window under the UI Root that starts
        // hidden.
        root.PauseWnd = Child("PauseWnd", uiRoot);
        root.PauseWnd.SetActive(false);

        levels.LevelsList = new List<OneLevel>();
        // Three levels in rows 20 apart along z, each finish 40 along x from its start; level 2 (i
        // = 1) starts at (0, 0, 20) and ends at (40, 0, 20).
        for (int i = 0; i < 3; i++)
        {
            levels.LevelsList.Add(new OneLevel
            {
                StartPlayerPoint = Point("Start" + (i + 1), new Vector3(0, 0, 20 * i)),
                FinishPlayerPoint = Point("Finish" + (i + 1), new Vector3(40, 0, 20 * i)),
            });
        }
        GameObject prefabs = new GameObject("Prefabs");
        // With the Prefabs root inactive, the templates below are never woken or updated;
        // Instantiate copies one as a new root that keeps its own active flag, so each copy runs.
        prefabs.SetActive(false);
        levels.PlayerPrefab = Child("Player", prefabs);
        levels.PlayerPrefab.tag = "Player";
        Rigidbody body = levels.PlayerPrefab.AddComponent<Rigidbody>();
        levels.PlayerPrefab.AddComponent<Collider>();
        levels.PlayerPrefab.AddComponent<Motorcycle_Controller>();
        CameraTargetRotator rotator = levels.PlayerPrefab.AddComponent<CameraTargetRotator>();
        // Both fields point into the prefab; Instantiate redirects such references to the matching
        // parts of the copy.
        rotator.MyRigidBody = body;
        rotator.cameraTarget = Child("CameraTarget", levels.PlayerPrefab).transform;
        levels.FinishZonePrefab = Child("FinishZone", prefabs);
        Collider zone = levels.FinishZonePrefab.AddComponent<Collider>();
        // The trigger box is 2 wide in x and 10 in y and z around the zone's position: a
        // non-trigger collider within 1 in x and 5 in y and z counts as inside, and OnTriggerEnter
        // goes to the zone once per entry.
        zone.isTrigger = true;
        zone.size = new Vector3(2, 10, 10);
        levels.FinishZonePrefab.AddComponent<FinishLineListener>();

        new GameObject("DataSave").AddComponent<DataSave>();
        new GameObject("MoreGames").AddComponent<MoreGames>().UrlToMoreGames = "https://games.example/more";
        GameObject sound = new GameObject("SoundCtrl");
        // The three sources are separate components on one object; Screen reports which music is
        // on through SoundCtrl.Instance, which is set in Awake.
        SoundCtrl soundCtrl = sound.AddComponent<SoundCtrl>();
        soundCtrl.MenuMusic = sound.AddComponent<AudioSource>();
        soundCtrl.GameMusic = sound.AddComponent<AudioSource>();
        soundCtrl.ClickSound = sound.AddComponent<AudioSource>();
        new GameObject("AdMob_Manager").AddComponent<AdMob_Manager>();
        // The camera is a root object at (20, 10, -30) carrying the follow script.
        Point("Camera", new Vector3(20, 10, -30)).gameObject.AddComponent<CameraFollow2D>();
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // Only the parent link is set, so the child's local position stays zero and it sits at its
        // parent's position.
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// An inactive window under the UI Root with its script and its click buttons.
    /// </summary>
    static GameObject Window<T>(string name, params (string label, string onClick)[] buttons) where T : Component, new()
    {
        GameObject wnd = Child(name, uiRoot);
        // Inactive windows are skipped when the scene is woken after Build; their components get
        // Awake and OnEnable only when a window is first shown.
        wnd.SetActive(false);
        wnd.AddComponent<T>();
        foreach (var button in buttons) Button(wnd, button.label, button.onClick);
        return wnd;
    }

    /// <summary>
    /// A button whose label reads its name; its messages go to the window it is on.
    /// </summary>
    static GameObject Button(GameObject wnd, string label, string onClick, string onPress = null, string onRelease = null)
    {
        GameObject go = Child(label, wnd);
        // The label text equals the label argument, and that text is what Run matches a typed
        // command against.
        go.AddComponent<UILabel>().text = label;
        UIButton button = go.AddComponent<UIButton>();
        button.target = wnd;
        button.onClick = onClick;
        button.onPress = onPress;
        button.onRelease = onRelease;
        return go;
    }

    static Transform Point(string name, Vector3 position)
    {
        Transform point = new GameObject(name).transform;
        point.position = position;
        return point;
    }

    public static void Run(string line)
    {
        // Splitting into at most two parts keeps labels with spaces, such as More games, whole in
        // arg.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        // A wait with a missing or unparsable number falls through to the usage message.
        if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds become whole frames: wait 1 gives 50 steps and wait 0.1 gives 5; zero or a
            // negative number gives none.
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Step(FrameTime);
        }
        else if (words[0] == "click" || words[0] == "press" || words[0] == "release")
        {
            // Takes the first button in screen order whose label matches, searching only active
            // objects under the UI Root; a locked button is still found, but it sends nothing
            // while disabled.
            UIButton button = Shown(uiRoot).Select(g => g.GetComponent<UIButton>()).FirstOrDefault(b => b && Label(b.gameObject) == arg);
            if (!button) Console.WriteLine("No button \"" + arg + "\" on the screen");
            else if (words[0] == "click") button.Click();
            else button.Press(words[0] == "press");
        }
        else
        {
            Console.WriteLine("Commands: click LABEL, press LABEL, release LABEL, wait SECONDS");
        }
    }

    /// <summary>
    /// The window shown, its labels and buttons ([3 locked] is a disabled one), the music and the bike.
    /// </summary>
    public static string Screen()
    {
        // The shown window is the first active direct child of the UI Root, in build order.
        GameObject wnd = uiRoot.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf);
        string text = wnd == null ? "no window:" : wnd.name + ":";
        foreach (GameObject g in wnd == null ? new List<GameObject>() : Shown(wnd))
        {
            UIButton button = g.GetComponent<UIButton>();
            // Buttons print in brackets, with locked added when the component is disabled, so a
            // locked level entry 3 shows as [3 locked]; other entries print their label text.
            text += " " + (button ? "[" + Label(g) + (button.enabled ? "]" : " locked]") : Label(g));
        }
        SoundCtrl sound = SoundCtrl.Instance;
        // Menu music is checked first, so if both sources are playing this reads menu.
        text += " | music: " + (sound.MenuMusic.isPlaying ? "menu" : sound.GameMusic.isPlaying ? "game" : "none");
        Motorcycle_Controller bike = Motorcycle_Controller.Instance;
        // Instance is the bike woken last; it is reported only while its object is active in the
        // hierarchy.
        if (bike && bike.gameObject.activeInHierarchy)
        {
            Vector3 p = bike.transform.position;
            float speed = bike.GetComponent<Rigidbody>().velocity.magnitude;
            // Lean is the z Euler angle in degrees, printed as a whole number.
            text += string.Format(CultureInfo.InvariantCulture, " | bike x={0:F1} y={1:F1} speed={2:F1} lean={3:F0}", p.x, p.y, speed, bike.transform.eulerAngles.z);
        }
        return text;
    }

    /// <summary>
    /// The active labels and buttons under go, in order.
    /// </summary>
    static IEnumerable<GameObject> Shown(GameObject go)
    {
        // Recursion stops at the first object with a button or label, so a level entry counts
        // once, with the text of its Label child, while plain containers such as the grid are
        // looked through; an inactive object hides its whole subtree.
        return go.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf)
            .SelectMany(g => g.GetComponent<UIButton>() || g.GetComponent<UILabel>() ? new[] { g } : Shown(g));
    }

    static string Label(GameObject go)
    {
        // An object's own label wins; otherwise the first child with one, as for a level entry;
        // with neither, the text is empty.
        UILabel label = go.GetComponent<UILabel>() ?? go.transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<UILabel>()).FirstOrDefault(l => l != null);
        return label == null ? "" : label.text;
    }
}
