/*
 * Builds in code every object the game's scripts expect, then wakes them in a fixed order. Start
 * empties the engine, hooks Load to SceneManager.sceneLoaded and calls Load once. Load makes a new
 * GameScene as Current, runs Build, lets the caller's setUp change fields, and only then activates
 * the roots. Every root is created inactive, so no script's Awake or OnEnable runs before that
 * activation, and values set in Build or setUp are in place when the scripts first read them.
 * Current and the public fields give the caller the components of the latest build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene that the scripts expect, as the editor would have saved it: objects named and nested as
/// the scripts look them up, the inspector links set and the buttons wired to their handlers. It is
/// built again each time SceneManager loads it.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Seconds per frame that the example's loop passes to Engine.Step; 5 seconds there gives about
    /// 250 frames.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>
    /// Replaced on every Load; an earlier GameScene's fields still refer to the old objects, which
    /// a reload destroys unless they were kept with DontDestroyOnLoad.
    /// </summary>
    public static GameScene Current { get; private set; }

    public ADManager ads;
    public PayManager pay;
    public LanguageManager language;
    public SoundManager sound;
    public Music music;
    public LevelLoader loader;
    public GameManager game;
    public DiscManager discs;
    public PlayerController player;
    public Slider tool;
    public Slider1 smoother;
    public UIManager ui;
    public GameObject canvas;
    /// <summary>
    /// Holds only objects made by Root, which Load activates after setUp; objects made by Child and
    /// the Prefabs holder are not in it.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>A new start of the program; setUp sets inspector values before the scene wakes.</summary>
    public static GameScene Start(Action<GameScene> setUp = null)
    {
        Engine.Reset();
        // After this, each scene load that SceneManager reports builds a fresh GameScene with the
        // same setUp.
        SceneManager.sceneLoaded += (scene, mode) => Load(setUp);
        return Load(setUp);
    }

    static GameScene Load(Action<GameScene> setUp)
    {
        Current = new GameScene();
        Current.Build();
        // Runs while every root is still inactive, so a value it sets is the one Awake sees.
        setUp?.Invoke(Current);
        // Activating a root wakes its active descendants, root by root in creation order
        // (ADManager first, Canvas last). An Awake that reads another manager's static instance
        // therefore finds it only if that root came earlier. Start runs later, in Engine.Step,
        // after every root is awake.
        Current.roots.ForEach(r => r.SetActive(true));
        return Current;
    }

    GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        // Turned off before any AddComponent, so none of the components' Awake runs during Build.
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // A child made with active false stays off even after its root is activated, like a scene
        // object saved disabled.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns go so that the call can be assigned straight to a field. The handler is bound to an
    /// existing instance, so its owner must already be built: ui before HideTip, player before
    /// ToolActive, game before SmootherActive and Won.
    /// </summary>
    static GameObject Wire(GameObject go, UnityAction onClick)
    {
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    void Build()
    {
        GameObject adRoot = Root("ADManager");
        ads = adRoot.AddComponent<ADManager>();
        GameObject adCanvas = Child(adRoot, "Canvas");
        Child(adCanvas, "Image");
        GameObject adTest = Child(adCanvas, "ADTest");
        Child(adTest, "InsertTest");
        // Given RectTransform among its types so that its transform is a RectTransform; made with
        // Child, the cast on the next line would fail.
        GameObject banner = new GameObject("bannerTest", typeof(RectTransform));
        banner.transform.SetParent(adTest.transform);
        ((RectTransform)banner.transform).rect = new Rect(0, 0, 1080, 160);
        Child(adTest, "videoTest");
        Child(adTest, "gameCenterDialog");

        GameObject payRoot = Root("PayManager");
        pay = payRoot.AddComponent<PayManager>();
        GameObject payCanvas = Child(payRoot, "Canvas");
        Child(payCanvas, "PayTest");
        pay.adbtn = Wire(Child(payCanvas, "adbtn", false), pay.click_showpay);
        pay.noadtip = Child(payCanvas, "noadtip", false);
        Wire(Child(pay.noadtip, "Buy"), pay.clickbtn_noad);
        Wire(Child(pay.noadtip, "Close"), pay.click_colsepaytip);

        language = Root("LanguageManager").AddComponent<LanguageManager>();
        language.font = new Font();
        GameObject soundRoot = Root("SoundManager");
        sound = soundRoot.AddComponent<SoundManager>();
        sound.mainMixer = new AudioMixer();
        sound.sfxSource = soundRoot.AddComponent<AudioSource>();
        music = Root("Music").AddComponent<Music>();
        GameObject loaderRoot = Root("LevelLoader");
        loader = loaderRoot.AddComponent<LevelLoader>();
        Child(loaderRoot, "Transition").AddComponent<Animator>();
        GameObject mainCamera = Root("Main Camera");
        // The tag lets Camera.main find it. ScreenToWorldPoint adds this position, so with
        // orthographicSize 5 the screen point (540, 960, 10) maps to (0, 0, 0).
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();

        game = Root("GameManager").AddComponent<GameManager>();
        GameObject discRoot = Root("DiscManager");
        discs = discRoot.AddComponent<DiscManager>();
        discs.shape = Child(discRoot, "Vase");
        for (int i = 0; i < 5; i++)
        {
            GameObject disc = Child(discs.shape, "Disc" + i);
            // Disc0 sits at y -2 and Disc4 at y 2, one unit apart. DiscManager.Update treats the
            // shape as empty only when every collisionDetection under it has localScale.x at most
            // 0.01, and all of them start at 1.
            disc.transform.position = new Vector3(0, i - 2, 0);
            disc.AddComponent<Collider>();
            disc.AddComponent<collisionDetection>();
        }
        GameObject wanted = Child(discs.shape, "WantedShape");
        // It has no collisionDetection, so DiscManager's emptiness check does not look at it.
        wanted.tag = "WantedShape";
        wanted.AddComponent<Collider>();
        // Starts inactive; DiscManager.Awake copies this reference to its static shp1.
        discs.furnishedShape = Child(discRoot, "Vase Furnished", false);

        GameObject playerRoot = Root("PlayerController");
        player = playerRoot.AddComponent<PlayerController>();
        player.touchVisualizer = Child(playerRoot, "TouchVisualizer").transform;
        player.eraseParticles = Child(playerRoot, "EraseParticles").AddComponent<ParticleSystem>();
        player.paint = Child(playerRoot, "Paint", false);
        GameObject toolRoot = Root("Tool");
        tool = toolRoot.AddComponent<Slider>();
        GameObject blade = Child(toolRoot, "Blade");
        blade.tag = "Blade";
        blade.AddComponent<Collider>();
        blade.AddComponent<ToolScript>();
        GameObject smootherRoot = Root("Smoother");
        smoother = smootherRoot.AddComponent<Slider1>();
        smootherRoot.AddComponent<Collider>();
        smootherRoot.AddComponent<ToolScript>();
        player.smoother = smootherRoot;

        canvas = Root("Canvas");
        ui = canvas.AddComponent<UIManager>();
        ui.canvas = canvas.transform;
        // Three entries, matching GameManager's starting star count, so LoseAStar ends the level
        // after three losses.
        ui.stars = new Star[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Child(canvas, "Star" + i);
            Child(star, "On");
            ui.stars[i] = star.AddComponent<Star>();
        }
        ui.levelsUI = new LevelProgress[5];
        for (int i = 0; i < 5; i++)
        {
            ui.levelsUI[i] = Child(canvas, "LevelProgress" + i).AddComponent<LevelProgress>();
            // Both markers start hidden under every LevelProgress.
            ui.levelsUI[i].activated = Child(ui.levelsUI[i].gameObject, "Activated", false);
            ui.levelsUI[i].selected = Child(ui.levelsUI[i].gameObject, "Selected", false);
        }
        ui.tipPanel = Child(canvas, "TipPanel");
        Wire(Child(ui.tipPanel, "Start"), ui.HideTip);
        ui.buttons = Child(canvas, "Buttons", false);
        // The Buttons panel starts inactive, so this Tool button stays hidden until something
        // activates the panel.
        Wire(Child(ui.buttons, "Tool"), player.ToolActive);
        ui.shapeCamera = Child(canvas, "ShapeCamera");
        ui.bonusTip = Child(canvas, "BonusTip", false);
        ui.gameOverPanel = Child(canvas, "GameOverPanel", false);
        // SmootherActive sets GameManager.isSmoother, which GameManager.Awake resets to false on
        // every build.
        ui.smootherBtn = Wire(Child(canvas, "SmootherButton", false), game.SmootherActive);
        ui.scoreAnim = Child(canvas, "Score").AddComponent<Animator>();
        ui.scoreAnim.transform.position = new Vector3(0, 8, 0);
        GameObject prefabs = new GameObject("Prefabs");
        // Prefabs is not a root, so it never becomes active, and the CollectedPopup added below
        // never wakes or gets stepped. A copy made with Instantiate keeps ScorePopup's own active
        // flag, so the copy wakes once it is placed under an active parent.
        prefabs.SetActive(false);
        ui.scorePopup = Child(prefabs, "ScorePopup");
        ui.scorePopup.AddComponent<CollectedPopup>();

        Child(canvas, "RemoveAd").AddComponent<BindPayBtnActive>();
        Child(canvas, "AdBadge").AddComponent<ADGGType>();
        // isdelay is set before InertEnable wakes, because the Canvas root is still inactive.
        Child(canvas, "InsertOnShow").AddComponent<InertEnable>().isdelay = true;
        GameObject privacy = Child(canvas, "Privacy");
        Wire(privacy, privacy.AddComponent<YszcScripte>().clickMore);
        GameObject moreGames = Child(canvas, "MoreGames");
        Wire(moreGames, moreGames.AddComponent<MoreScript>().clickMore);
        Child(canvas, "NoAdsBound").AddComponent<bingOtherNoadBtn>();
        GameObject noAds = Child(canvas, "NoAdsPay");
        Wire(noAds, noAds.AddComponent<noads_pay>().Pay);
        Child(canvas, "ChineseOnly").AddComponent<Chinese_show>();
        GameObject loading = Child(canvas, "Loading", false);
        loading.AddComponent<loadingEnable>();
        // Loading starts inactive; guoneishow only gets a reference to it.
        Child(canvas, "ChinaOnly").AddComponent<guoneishow>().loading = loading;
        GameObject item = Child(canvas, "ItemName");
        item.AddComponent<Text>().text = "Hat";
        item.AddComponent<ItemTransalte>().transstr = "帽子";
        GameObject title = Child(canvas, "Title");
        Child(title, "Label").AddComponent<Text>().text = "PAUSE";
        title.AddComponent<TranslateObject>();
        player.text = Child(canvas, "Hint");
        player.text.AddComponent<Text>().text = "Easy Room";
        player.text.AddComponent<TranslateObject_enable>();
        GameObject soundSetting = Child(canvas, "SoundSetting");
        UISettings settings = soundSetting.AddComponent<UISettings>();
        settings.targetImage = soundSetting.AddComponent<Image>();
        // The name and colours are set before UISettings wakes. The active colour is opaque white
        // and the inactive one is a half-bright grey.
        settings.settingName = "Sound";
        settings.activeColor = new Color(1, 1, 1, 1);
        settings.inactiveColor = new Color(0.5f, 0.5f, 0.5f, 1);
        Wire(soundSetting, settings.SetSettings);
        // Next starts hidden. Its Won handler saves Level plus one and has LevelLoader load the
        // active scene's build index.
        player.next = Wire(Child(canvas, "Next", false), game.Won);
        player.input = Child(canvas, "Input");
    }
}
