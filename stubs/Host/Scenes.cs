// Stand-in for the Unity engine's assets: the scenes Start, Set and Game and the prefabs, built in
// code with just the objects that the game's code finds, gets or is handed. Art is blank.
using DorvaVio;
using LORVILOR;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        for (int i = 1; i <= 10; i++)
            Prefab(i.ToString("00"));
        BuildAiPrefab();
        GameObject sphere = Prefab("Sphere_hp");
        Box(sphere, new Vector3(2, 2, 2)).isTrigger = true;
        Make("hp", sphere.transform);
        Make("speed", sphere.transform);
        GameObject aione = Prefab("aione");
        aione.tag = "enemy";
        Box(aione, new Vector3(2, 2, 3));
        aione.AddComponent<Rigidbody>();

        Engine.AddScene("Start", BuildStart);
        Engine.AddScene("Set", BuildSet);
        Engine.AddScene("Game", BuildGame);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Button>();
    }

    static BoxCollider Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        // Each prefab is stored under the key that GameData.get3dPath gives for its name, which is
        // what Resources.Load looks up here; in Unity that path comes from where the asset lies
        // under a Resources folder.
        Engine.AddPrefab(GameData.get3dPath(name), go);
        return go;
    }

    // A fish's body is three long, its "head" trigger just in front.
    static void Head(Transform fish)
    {
        Box(fish.gameObject, new Vector3(1, 1, 3));
        GameObject head = Make("head", fish);
        head.transform.localPosition = new Vector3(0, 0, 2);
        Box(head, Vector3.one).isTrigger = true;
    }

    // The rival: a body with its Rigidbody, a health bar that faces the camera, a bite effect and
    // a head. Saved inactive: CreatFish activates the copies.
    static void BuildAiPrefab()
    {
        GameObject ai = Prefab("ai");
        ai.SetActive(false);
        ai.AddComponent<Rigidbody>();
        fish f = ai.AddComponent<fish>();
        GameObject canvas = Make("Canvas", ai.transform);
        canvas.AddComponent<UILookatCam>();
        f.slider = Make("HPgroup", canvas.transform).AddComponent<Slider>();
        f.slider.value = 100;
        f.fx = Make("fx", ai.transform, false);
        Head(ai.transform);
    }

    // The launch scenes' GameEntry object: the SDK components first, GameEntry last, so that its
    // Awake finds them ready.
    static void BuildGameEntry()
    {
        GameObject entry = Make("GameEntry");
        entry.AddComponent<CommonSDKComponent>();
        entry.AddComponent<OPPOSDKComponent>();
        entry.AddComponent<VIVOSDKComponent>();
        entry.AddComponent<HUAWEISDKComponent>();
        UIComponent ui = entry.AddComponent<UIComponent>();
        entry.AddComponent<SceneComponent>();
        entry.AddComponent<GameEntry>();
        GameObject page = Make("pag_Protocol", entry.transform, false);
        Label("Text", page.transform, "隐私政策");
        Btn("BtnClose", page.transform).onClick.AddListener(() => page.SetActive(false));
        ui.pag_Protocol = page;
    }

    static void BuildStart()
    {
        BuildGameEntry();
        GameObject canvas = Make("Canvas");
        GameMainStart main = canvas.AddComponent<GameMainStart>();
        main.channel = Label("TextChannel", canvas.transform, "渠道");
        main.emil = Label("TextQQ", Make("Contact", canvas.transform).transform, "客服QQ: @Pararm1");
        main.btn_more = Btn("BtnMore", canvas.transform);
        main.btn_yszc = Btn("BtnYSZC", canvas.transform);
        main.btn_start = Btn("BtnStart", canvas.transform);
    }

    static void BuildSet()
    {
        BuildGameEntry();
        GameObject canvas = Make("Canvas");
        GameMainSet set = canvas.AddComponent<GameMainSet>();
        set.channel = Label("TextChannel", canvas.transform, "渠道");
        set.emil = Label("TextQQ", Make("Contact", canvas.transform).transform, "客服QQ: @Pararm1");
        set.start = Make("Start", canvas.transform);
        set.btn_more = Btn("BtnMore", set.start.transform);
        set.btn_yszc = Btn("BtnYSZC", set.start.transform);
        set.btn_start = Btn("BtnStart", set.start.transform);
        set.test = Make("Test", canvas.transform, false);
        set.video = Label("TextVideo", set.test.transform, "视频奖励数:0");
        set.btns = new Button[8];
        for (int i = 0; i < 8; i++)
            set.btns[i] = Btn("Btn" + (i + 1), set.test.transform);
        Btn("BtnReturn", set.test.transform).onClick.AddListener(set.OnClickBtnReturn);
        GameObject cube = Make("Cube");
        cube.transform.position = new Vector3(2, 0, 0);
        set.cube = cube.transform;
    }

    static void BuildGame()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<MouseLook>();
        Make("God");
        GameObject clouds = Make("Clouds");
        clouds.transform.position = new Vector3(0, 30, 0);
        clouds.AddComponent<SurroundClouds>();
        GameObject caustics = Make("Caustics");
        caustics.AddComponent<Projector>().material = new Material();
        AnimatedProjector projector = caustics.AddComponent<AnimatedProjector>();
        projector.frames = new Texture2D[4];
        for (int i = 0; i < 4; i++)
            projector.frames[i] = new Texture2D(1, 1) { name = "caust" + i };
        GameObject water = Make("Water");
        water.AddComponent<Renderer>().material = new Material();
        water.AddComponent<ScrollUV_Caustics>();

        BuildGlobal();
        BuildUI();
    }

    static void BuildGlobal()
    {
        GameObject root = Make("Global");
        root.AddComponent<Global>();
        for (int i = 0; i < 4; i++)
            root.AddComponent<AudioSource>();

        // The race player: seven children, then the fish model at GetChild(7).
        GameObject player = Make("player", root.transform, false);
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerMove>();
        GameObject canvas = Make("Canvas", player.transform);
        canvas.AddComponent<UILookatCam>();
        Make("HPgroup", canvas.transform).AddComponent<Slider>().value = 100;
        Make("Healing aura", player.transform, false);
        Make("Gold aura", player.transform, false);
        Make("Blood aura", player.transform, false);
        Head(player.transform);
        Make("Bubbles", player.transform);
        Make("Shadow", player.transform);

        Make("Cone", root.transform, false).AddComponent<GameQuan>();

        // The level player: the speed effect is child 0, the fish model child 1.
        GameObject player1 = Make("player1", root.transform, false);
        Box(player1, new Vector3(1, 1, 3));
        player1.AddComponent<Rigidbody>();
        player1.AddComponent<PlayerMove1>();
        Make("speed", player1.transform, false);

        Make("AI", root.transform);
        Make("sphere", root.transform);
        GameObject showpoint = Make("showpoint", root.transform);
        Make("Light", showpoint.transform);
        Make("Stand", showpoint.transform);

        // Walls round the level area, where the targets turn back.
        GameObject walls = Make("boxCollider", root.transform, false);
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = Make("wall" + i, walls.transform);
            float side = i % 2 == 0 ? 25 : -25;
            wall.transform.position = i < 2 ? new Vector3(side, 0, 0) : new Vector3(0, 0, side);
            Box(wall, i < 2 ? new Vector3(1, 60, 52) : new Vector3(52, 60, 1));
        }

        Make("Gem_U_571", root.transform, false).AddComponent<fish1>();
    }

    static void BuildUI()
    {
        GameObject ui = Make("UI");
        ui.AddComponent<UIcontral>();
        Transform t = ui.transform;

        Transform change1 = Make("GameChange1", t).transform;
        Btn("BtnLeft", change1);
        Btn("BtnRight", change1);
        Btn("BtnSure", change1);
        Btn("BtnLock", change1);
        Label("Text", Make("Image", change1).transform, "");

        Transform change2 = Make("GameChange2", t, false).transform;
        Btn("BtnModeone", change2);
        Btn("BtnModetwo", change2);
        Btn("BtnReturn", change2);

        Transform change3 = Make("GameChange3", t, false).transform;
        Btn("BtnReturn", change3);
        Btn("BtnStart", change3);
        Transform content = Make("Content", Make("Viewport", Make("Scroll View", change3).transform).transform).transform;
        for (int i = 1; i <= 10; i++)
        {
            GameObject level = Make("Level" + i, content);
            level.AddComponent<Toggle>();
            Make("lock", level.transform);
        }

        Transform top = Make("GameTop", t, false).transform;
        Btn("BtnAD", top);
        Label("Textcoin", Make("Image", top).transform, "0");

        Transform show1 = Make("GameShow1", t, false).transform;
        Label("TextT", Make("ImageT", show1).transform, "00:00");
        Label("TextN", Make("ImageN", show1).transform, "0");
        Stick(show1);
        Btn("Button", show1);
        Transform speed = Btn("BtnSpeed", show1).transform;
        Make("img", speed).AddComponent<Image>().enabled = false;
        Transform map = Make("map", show1).transform;
        for (int i = 0; i < 6; i++)
            Make(i.ToString(), map);

        Transform show2 = Make("GameShow2", t, false).transform;
        Stick(show2);
        Label("TextR", Make("ImageR", show2).transform, "500米");
        Label("TextN", Make("ImageN", show2).transform, "10/10");
        Btn("Button", show2);

        Transform re = Make("GameRE", t, false).transform;
        Transform esc = Make("Image", Make("PanelESC", re, false).transform).transform;
        Btn("BtnClose", esc);
        Btn("BtnReset", esc);
        Btn("BtnExit", esc);
        Transform kuang = Make("kuang", Make("PanelResult", re, false).transform).transform;
        Label("Text", Make("lose", kuang, false).transform, "挑战失败");
        Transform win = Make("win", kuang, false).transform;
        Label("TextCoin", win, "");
        Label("Text", win, "");
        Btn("BtnRest", kuang);
        Btn("BtnExit", kuang);

        Transform tip = Make("GameTip", t, false).transform;
        Label("Text", tip, "");
        Btn("BtnRest", Make("kuang", tip).transform);
        Btn("BtnExit", tip.Find("kuang"));
    }

    static void Stick(Transform panel)
    {
        GameObject stick = Make("Joystick", panel);
        stick.AddComponent<Joystick>().content = (RectTransform)Make("handle", stick.transform).transform;
    }
}
