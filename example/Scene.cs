// The scene the engine would load: the game's objects, their components and serialized fields, and the prefabs.
// It is built under switched-off roots, so every field is set before Awake, as in a loaded scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Build()
    {
        // All three roots start off, so objects made under them with Node's default active flag
        // stay inactive in the hierarchy until their root is switched on.
        GameObject world = Node("World", null, false), canvas = Node("Canvas", null, false);
        Transform prefabs = Node("Prefabs", null, false).transform;

        // Prefabs, under a holder that is never switched on.
        GameObject rocket = Node("Rocket", prefabs);
        rocket.tag = "Rocket";
        Add<BoxCollider2D>(rocket);
        // The Rigidbody2D is made inside the call and stored in RocketObject's rigidBody, whose
        // velocity RocketObject sets each physics step.
        Add<RocketObject>(rocket, "rigidBody", Add<Rigidbody2D>(rocket));
        foreach (int id in RocketDataTable.Instance.GetIDs())
        {
            // Every rocket id's prefab path is registered to this same object, the path
            // GameManager.Init loads its rocket from.
            Engine.Register(RocketDataTable.Instance.GetData(id).RocketPrefabPath, rocket);
        }
        GameObject planet = Node("Planet", prefabs);
        GameObject[] copies = new GameObject[3];
        for (int i = 0; i < copies.Length; i++)
        {
            // One screen width (9 units) apart.
            copies[i] = Node("Planet" + i, planet.transform);
            // (i - 1) * 9 places the copies at x -9, 0 and 9: one centred and one a screen's width
            // to each side.
            copies[i].transform.localPosition = new Vector3((i - 1) * 9f, 0f, 0f);
            Add<BoxCollider2D>(copies[i], "size", new Vector2(1.5f, 1.5f));
        }
        // Arguments after the object alternate name and value: planetObjects gets the three
        // copies, bombEffect the Bomb node and warningPrefab the Warning node, read back through
        // its Animator's gameObject.
        Add<PlanetObject>(planet, "planetObjects", copies, "bombEffect", Node("Bomb", prefabs), "warningPrefab", Add<Animator>(Node("Warning", prefabs)).gameObject);
        GameObject fuel = Node("Fuel", prefabs);
        Add<FuelObject>(fuel, "boxCollider", Add<BoxCollider2D>(fuel), "effectPrefab", Node("FuelEffect", prefabs));
        GameObject slot = Node("Slot", prefabs);
        Add<Image>(slot);

        // Cameras, backgrounds and managers.
        GameObject mainCamera = Node("MainCamera", world.transform);
        // Camera.main returns the enabled camera tagged MainCamera, so this is the camera
        // GameManager.Spawn measures the screen with.
        mainCamera.tag = "MainCamera";
        // Ten units back from the z = 0 plane that spawned objects are put on.
        mainCamera.transform.position = new Vector3(0f, 0f, -10f);
        // Orthographic size 8 is half the view height, so the view is 16 units tall and 16 × 1080
        // / 1920 = 9 units wide, the spacing of the planet copies.
        Add<Camera>(mainCamera, "orthographicSize", 8f, "aspect", 1080f / 1920f);
        GameObject rocketCam = Node("RocketCam", world.transform);
        Add<Camera>(rocketCam);
        GameObject backgroundNode = Node("Backgrounds", world.transform);
        // Three backgrounds, each holding a Cloud and a Star with Move;
        // BackgroundManager.SetBackground switches on one of them.
        GameObject[] backgrounds = Enumerable.Range(0, 3).Select(i => Node("Background" + i, backgroundNode.transform)).ToArray();
        foreach (GameObject background in backgrounds)
        {
            Add<Move>(Node("Cloud", background.transform));
            Add<Move>(Node("Star", background.transform));
        }
        GameObject managers = Node("Managers", world.transform);
        // GameManager's serialized references: FollowCamera goes on the main camera and RocketCam
        // on its own camera object.
        Add<GameManager>(managers, "backgroundManager", Add<BackgroundManager>(backgroundNode, "backgrounds", backgrounds),
            "followCamera", Add<FollowCamera>(mainCamera), "rocketCam", Add<RocketCam>(rocketCam), "planetPrefab", planet, "fuelPrefab", fuel);
        Add<GAManager>(managers, "analytics", Add<GoogleAnalyticsV3>(managers));
        Add<Purchaser>(managers);
        Add<RestoreManager>(managers);
        Add<LoadManager>(managers);
        Add<PlanetManager>(managers);
        Add<Startup>(managers, "facebookLink", "https://www.facebook.com/", "youtubeLink", "https://www.youtube.com/");
        Add<ADManager>(managers);
        Add<SocialPlatformManager>(managers);
        Add<BackButtonManager>(managers);

        // The canvas: screens start switched off; the title shows through GameManager.Start.
        Transform ui = canvas.transform;
        // 1080 by 1920, the same proportion as the main camera's aspect.
        Add<RectTransform>(canvas, "sizeDelta", new Vector2(1080f, 1920f));
        // Screens are made switched off through Node's third argument; Program's show command
        // lists the canvas children that are on.
        GameObject title = Node("MainTitle", ui, false);
        MoneyText gold = Money("Gold", title.transform);
        GameObject gameUI = Node("GameUI", ui, false), gauge = Node("Gauge", gameUI.transform);
        GameObject energyBar = Node("EnergyBar", gauge.transform), boosterBar = Node("BoosterBar", gauge.transform);
        // EnergyBar and BoosterBar need Images first: GaugeBar and BeamEnergy, added to them
        // below, set fillAmount on the Image of their own object.
        Add<Image>(energyBar);
        Add<Image>(boosterBar);
        GameObject effects = Node("Effects", gameUI.transform), textEffect = Node("TextEffect", effects.transform);
        GameObject shop = Node("Shop", ui, false), scroll = Node("Scroll", shop.transform);
        // One grid shared by MySpringScroll and ShopUI, which fills it with a slot per rocket in
        // ShopUI.Init.
        GridLayoutGroup slotGrid = Add<GridLayoutGroup>(Node("Slots", scroll.transform), "cellSize", new Vector2(200f, 200f));
        GameObject pause = Node("Pause", ui, false), result = Node("Result", ui, false), rateUs = Node("RateUs", ui, false);
        GameObject buttonEffect = Node("ButtonEffect", result.transform), doubleGold = Node("DoubleGoldButton", result.transform);
        // UIButtonEffect.SetAlpha changes the color of the Image on its own object, so that Image
        // is added here.
        Add<Image>(buttonEffect);
        Add<CanvasGroup>(rateUs);
        // Keys must match GUIManager's field names as written, capitals included.
        Add<GUIManager>(canvas,
            "mainTitleUI", Add<MainTitleUI>(title),
            "gameUI", gameUI,
            "shopUI", Add<ShopUI>(shop, "springScroll", Add<MySpringScroll>(scroll, "slotGrid", slotGrid, "scroll", Add<ScrollRect>(scroll)),
                "slotGrid", slotGrid, "slotPrefab", slot, "rocketInfoText", Add<Text>(Node("RocketInfo", shop.transform))),
            "pauseUI", Add<PauseUI>(pause, "soundOnImageObject", Node("SoundOn", pause.transform), "soundOffImageObject", Node("SoundOff", pause.transform)),
            "continueUI", Add<ContinueUI>(Node("Continue", ui, false)),
            "resultUI", Add<ResultUI>(result, "currentScoreText", Add<Text>(Node("Score", result.transform)),
                "bestScoreText", Add<Text>(Node("BestScore", result.transform)),
                "scoreAnimCurve", new AnimationCurve(), "bestScoreAnimCurve", new AnimationCurve(),
                "buttonEffect", Add<UIButtonEffect>(buttonEffect), "backPanelObject", Node("BackPanel", result.transform),
                "facebookImageObject", Node("Facebook", result.transform), "facebookGlowImageObject", Node("FacebookGlow", result.transform),
                "youtubeImageObject", Node("Youtube", result.transform), "youtubeGlowImageObject", Node("YoutubeGlow", result.transform),
                "doubleGoldText", Add<Text>(Node("DoubleGold", doubleGold.transform)), "doubleGoldButtonObject", doubleGold),
            "storeUI", Add<StoreUI>(Node("Store", ui, false)),
            "tutorialUI", Add<TutorialUI>(Node("Tutorial", ui, false)),
            "byeUI", Add<ByeUI>(Node("Bye", ui, false)),
            "RateUsUI", Add<RateUsUI>(rateUs),
            "touchToFlipObject", Node("TouchToFlip", ui, false),
            "energyBar", Add<BeamEnergy>(boosterBar),
            "normalEnergyBar", Add<GaugeBar>(energyBar),
            "normalEnergyBarBack", Node("EnergyBarBack", gauge.transform),
            "gaugeBarObject", gauge,
            "scoreText", Add<Text>(Node("Score", gameUI.transform)),
            "goldText", gold,
            "inGameGoldText", Money("InGameGold", ui),
            "screenEffectImageObject", Add<Animator>(Node("ScreenEffect", effects.transform)),
            "screenBoosterEffectImageObject", Add<ParticleSystem>(Node("BoosterEffect", effects.transform)),
            "textEffectImage", Add<Image>(textEffect),
            "textEffectSprites", Enumerable.Range(0, 3).Select(i => new Sprite { name = "TextEffect" + i }).ToArray(),
            "blackPanel", Node("BlackPanel", ui, false),
            "backgroundPanel", Node("BackgroundPanel", ui, false));

        // World is switched on before Canvas, and Prefabs is left off.
        world.SetActive(true);
        canvas.SetActive(true);
    }

    public static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject node = new GameObject(name);
        // The parent is set before the active flag, and a null parent leaves the object at the
        // root.
        node.transform.parent = parent;
        node.SetActive(active);
        return node;
    }

    // A component on the object, with its serialized fields set from name, value pairs.
    public static T Add<T>(GameObject node, params object[] fields) where T : Component
    {
        T component = node.AddComponent<T>();
        // Fields come in name, value pairs: an odd count reads past the end and throws
        // IndexOutOfRangeException, and a name that isn't a string throws InvalidCastException.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    private static MoneyText Money(string name, Transform parent)
    {
        GameObject node = Node(name, parent);
        // Text goes on before MoneyText, whose SetText writes through GetComponent<Text>.
        Add<Text>(node);
        return Add<MoneyText>(node);
    }
}
