/*
 * Builds, in code, the object tree a game run needs, then hands back the components it made. Build
 * keeps one root GameObject inactive while it adds controllers under it through Child and fills
 * their inspector references. Some references are set directly; for the rest, Wire uses reflection
 * to add a placeholder child for each field that is still empty. Build makes the game controller
 * first, then the iso world (train, cart, dragon), then the views, then the small scene
 * components, and only at the end activates the root. SaveReturningPlayer only writes PlayerPrefs
 * keys, and Program calls it before Build.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tacticsoft;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velvomex.Renrevel;
using Velvomex.Renrevel.Data;
using Velvomex.Renrevel.Game;
using Velvomex.Renrevel.InfoQueue;
using Velvomex.Renrevel.Iso;
using Velvomex.Renrevel.Iso.House;
using Velvomex.Renrevel.Notification;
using Velvomex.Renrevel.TrophyCabnet;
using Velvomex.Renrevel.UI;
using Velvomex.Renrevel.Utils;
using Velvomex.Renrevel.Views;
using Velvomex.Renrevel.Virality;

/// <summary>
/// The host's part of the scene: what the engine would load from the scene and prefab files, built in code with
/// blank placeholder art. Tests build the same scene.
/// </summary>
public class Scene
{
    /// <summary>
    /// Handles on the built components, filled in by Build and its helpers so a caller can reach
    /// them without searching the hierarchy.
    /// </summary>
    public GameController game;
    public TrainController train;
    public CartController cart;
    public LittleDragonCaveController cave;
    public FactoryController factory;
    public ViewController views;
    public HudPanelViewController hud;
    public ShippingDepotController depot;
    public TrophyCabnetController trophyCabnet;
    public GameObject[] dragonPrefabs;
    public ScrollRectSnapStatic carousel;
    public DragonAnimationController[] kennelPets;
    public PositionAnimation cloud;
    public RotatePingPongAnimation windmill;
    public LoadingAnimController loading;
    public UIScrollButtonAnimation scrollButton;
    public Animator eggAnimator;
    public MeshMerger mergedRocks;
    public DragCorrector dragCorrector;

    /// <summary>
    /// A returning player's saved game: tutorial done, a house at work, a fleet of three vehicles, an activated user.
    /// </summary>
    public static void SaveReturningPlayer()
    {
        // Stored as 1, so DatabaseManager.GetBool reads it as true and
        // GameController.IsTutorialMode is false.
        PlayerPrefs.SetInt(Constants.TutorialCompletedKey, 1);
        PlayerPrefs.SetInt(Constants.HouseCountKey, 1);
        // The key is a format string filled with house id 1, the one house that HouseCountKey says
        // exists.
        PlayerPrefs.SetFloat(string.Format(Constants.ShearingCenterUtilization, 1), 40);
        PlayerPrefs.SetInt(Constants.FleetSizeKey, 3);
        // Gives vehicles 1 to 3 a level equal to their id (vehicle 2 gets level 2). This matches
        // FleetSizeKey 3 and the three Wagon_Level prefabs that BuildTrain makes.
        for (int id = 1; id <= 3; id++)
            PlayerPrefs.SetInt(string.Format(Constants.VehicleLevel, id), id);
        // These keys are written as literal strings rather than through Constants.
        PlayerPrefs.SetInt("ActivatedUser", 1);
        PlayerPrefs.SetInt("SessionNumber", 5);
        PlayerPrefs.SetInt("WoolLevel", 2);
        // Stored as a float because DogHouseController.PurchaseDog reads it with GetFloat. A
        // balance of 200 covers every entry of DogCosts except index 14 (250).
        PlayerPrefs.SetFloat(Constants.GoldenWool, 200);
        PlayerPrefs.SetInt("DogUseKey", 1);
    }

    /// <summary>
    /// Builds the scene under an inactive root, wires the inspector references, then activates it, as loading a
    /// scene does.
    /// </summary>
    public static Scene Build()
    {
        var s = new Scene();
        var root = new GameObject("Scene");
        // While the root is inactive, components added below it do not get Awake. Every reference
        // set in the rest of Build is therefore in place before any Awake or Start reads it.
        root.SetActive(false);
        var r = root.transform;

        var gameObj = Child("GameController", r);
        var game = s.game = gameObj.AddComponent<GameController>();
        // SoundController gets no field; its own Awake sets its static Instance.
        gameObj.AddComponent<SoundController>();
        game.interstitialController = gameObj.AddComponent<InterstitialController>();
        game.viralityController = gameObj.AddComponent<ViralityController>();
        game.notificationController = gameObj.AddComponent<NotificationController>();
        game.permitShopController = gameObj.AddComponent<PermitShopController>();
        game.dogHouseController = gameObj.AddComponent<DogHouseController>();
        game.infoController = gameObj.AddComponent<InfoController>();
        game.tutorialController = gameObj.AddComponent<TutorialController>();

        // Iso world
        var iso = game.isoController = Child("Iso", r).AddComponent<IsoController>();
        // IsoRef sits on the same object as IsoController. The train and cart are hung on it
        // below.
        iso.isoRef = iso.gameObject.AddComponent<IsoRef>();
        iso.isoRef.coroutineRunner = Child("CoroutineRunner", iso.transform).AddComponent<CoroutineRunner>();
        iso.houseIsoController = Child("Houses", iso.transform).AddComponent<HouseIsoController>();
        s.depot = iso.shippingDepotController = Child("ShippingDepot", iso.transform).AddComponent<ShippingDepotController>();
        s.factory = iso.factoryController = Child("Factory", iso.transform).AddComponent<FactoryController>();
        s.factory.flockingController = Child("Flock", s.factory.transform).AddComponent<FlockingController>();
        s.factory.tutorialFlockingController = Child("TutorialFlock", s.factory.transform).AddComponent<FlockingController>();
        var cabinet = Child("TrophyCabnet", iso.transform);
        cabinet.transform.position = Constants.TrophyCabnetModel;
        s.trophyCabnet = iso.trophyCabnet = cabinet.AddComponent<TrophyCabnetController>();
        var icons = cabinet.AddComponent<UIIconsData>();
        // One sprite per wool level, named WoolLevel1 up to WoolLevel followed by
        // MaxWoolLevelCount.
        icons.woolLevelSprites = Sprites("WoolLevel", Constants.MaxWoolLevelCount);
        icons.trophiesSprites = Sprites("Trophy", 5);
        // Both vehicles are parented to the iso object. GameController.Start calls Initialize on
        // both of them through isoRef.
        iso.isoRef.trainController = s.train = BuildTrain(iso.transform);
        iso.isoRef.cartController = s.cart = BuildCart(iso.transform);
        // This must come after the game controller exists, because BuildDragon stores the cave
        // controller on s.game.
        BuildDragon(s, r);

        // Views
        BuildViews(s, r);
        // Runs after BuildViews, though it does not use what BuildViews made.
        BuildSceneComponents(s, r);

        // Activating the root runs Awake on the whole tree; GameController.Awake sets
        // SharedInstance here. Start follows later, in the engine's loop.
        root.SetActive(true);
        return s;
    }

    static TrainController BuildTrain(Transform parent)
    {
        var train = Child("Train", parent).AddComponent<TrainController>();
        var container = train.waypointContainer = Child("Waypoints", train.transform);
        train.waypoints = new List<Transform>();
        train.currentWaypoints = new List<int>();
        // An empty array rather than null, so code that walks the hinged points finds nothing to
        // do.
        train.hingedPoints = new Transform[0];
        // A straight track along z: the platform is waypoint 1, vans stop at 9.
        for (int i = 0; i < 12; i++)
            train.waypoints.Add(Child("Waypoint" + i, container.transform, new Vector3(0, 0, i * 10)).transform);
        // Sits at z -10, one waypoint spacing behind waypoint 0.
        train.trainStartPoint = Child("TrainStartPoint", train.transform, new Vector3(0, 0, -10)).transform;
        // Two ease curves: start rises from 0 to 1 over t from 0 to 1, and stop rises from 0.02 to
        // 0.2.
        train.startCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        train.stopCurve = new AnimationCurve(new Keyframe(0, 0.02f), new Keyframe(1, 0.2f));
        // The engine is a child in the scene (its parent is not null) and is not a wagon, so it
        // gets no shipments.
        train.engine = TrainPart("Engine", train.transform, false);
        train.engine.AddComponent<TrainTap>();
        train.trainPartsPrefabs = new GameObject[3];
        for (int level = 1; level <= 3; level++)
            train.trainPartsPrefabs[level - 1] = TrainPart("Wagon_Level" + level, null, true);
        train.deliveryVan = Child("DeliveryVan", train.transform);
        train.deliveryVan.AddComponent<DeliveryVehicleController>();
        train.newsVan = Child("NewsVan", train.transform);
        train.newsVan.AddComponent<NewsVehicleController>();
        return train;
    }

    /// <summary>
    /// A train part: its hinge at the back, a wheel, and for wagons three shipments that show while loading.
    /// </summary>
    static GameObject TrainPart(string name, Transform parent, bool wagon)
    {
        // With no parent the part is made as a prefab; otherwise it is a child of the given
        // transform.
        var part = parent == null ? Engine.Prefab(name) : Child(name, parent);
        var joints = part.AddComponent<TrainJoints>();
        // The hinge sits 4 units behind the part's origin along z.
        joints.hingedJoined = Child("Hinge", part.transform, new Vector3(0, 0, -4));
        joints.isShowLoading = wagon;
        // A wagon gets 3 shipments and the engine gets 0, so for the engine the loop below does
        // not run.
        joints.shipments = new GameObject[wagon ? 3 : 0];
        for (int i = 0; i < joints.shipments.Length; i++)
        {
            joints.shipments[i] = Child("Shipment" + i, part.transform);
            // Shipments start hidden until loading shows them.
            joints.shipments[i].SetActive(false);
        }
        Child("Wheel", part.transform).AddComponent<TrainWheelAnimation>();
        return part;
    }

    static CartController BuildCart(Transform parent)
    {
        var cart = Child("MineCart", parent).AddComponent<CartController>();
        cart.cart = Child("Cart", cart.transform).transform;
        cart.diamonds = Child("Diamonds", cart.cart);
        // The mine is at x -20 and the depot at x -10, so the cart travels 10 units along x.
        cart.startPoint = Child("Mine", cart.transform, new Vector3(-20, 0, 0)).transform;
        cart.endPoint = Child("Depot", cart.transform, new Vector3(-10, 0, 0)).transform;
        return cart;
    }

    static void BuildDragon(Scene s, Transform r)
    {
        var positions = Child("DragonTargetPositions", r).AddComponent<LittleDragonPositions>();
        var t = positions.transform;
        // The cave is at (30,0,30); its door is 3 units in front of it and its front 6 units in
        // front, along z.
        positions.dragonCave = Child("DragonCave", t, new Vector3(30, 0, 30)).transform;
        positions.caveFront = Child("CaveFront", t, new Vector3(30, 0, 24)).transform;
        positions.caveDoorPosition = Child("CaveDoor", t, new Vector3(30, 0, 27)).transform;
        positions.flyCenterPosition = Child("FlyCenter", t, new Vector3(20, 10, 20)).transform;
        positions.dragonChaseMinerCenterPosition = Child("ChaseCenter", t, new Vector3(10, 0, 10)).transform;
        positions.walkCenterPosition = new Transform[3];
        for (int i = 0; i < 3; i++)
            positions.walkCenterPosition[i] = Child("WalkCenter" + i, t, new Vector3(10 + i * 8, 0, 15)).transform;

        // Two prefabs, named LittleDragon1 and LittleDragon2 (i + 1).
        s.dragonPrefabs = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var prefab = s.dragonPrefabs[i] = Engine.Prefab("LittleDragon" + (i + 1));
            var model = Child("Model", prefab.transform);
            // The controller sits on the prefab root, while the Animator and the tap handler sit
            // on the Model child. The tap handler is linked back to the controller.
            var dragon = prefab.AddComponent<LittleDragonController>();
            dragon.dragonAnimator = model.AddComponent<Animator>();
            model.AddComponent<LittleDragonTap>().littleDragonController = dragon;
        }
        // Stored both on the scene and on the game controller, whose Start calls Initialize and
        // then StartDragon on it.
        s.cave = s.game.littleDragonCaveController = Child("DragonCaveController", r).AddComponent<LittleDragonCaveController>();
        s.cave.dragonsPrefabs = s.dragonPrefabs;
        s.cave.dragonContainer = Child("DragonContainer", s.cave.transform).transform;
    }

    static void BuildViews(Scene s, Transform r)
    {
        var canvas = Child("Canvas", r).transform;
        var views = s.views = s.game.viewController = canvas.gameObject.AddComponent<ViewController>();
        views.viewContainer = Child("ViewContainer", canvas).transform;
        var hud = s.hud = views.hudPanelViewController = Child("HudPanel", canvas).AddComponent<HudPanelViewController>();
        // Wire must run before the next lines, which use interstitialAdIcon and
        // interstitialTutorial as GameObjects and would find them empty if Wire had not filled
        // them.
        Wire(hud);
        hud.interstitialAdIcon.SetActive(false);
        hud.interstitialTutorial.SetActive(false);
        // The button goes on the icon, and its clicks reach the HUD's own handler.
        hud.interstitialAdButton = hud.interstitialAdIcon.AddComponent<Button>();
        hud.interstitialAdButton.onClick.AddListener(hud.OnInterstitialAdIconClicked);
        hud.tabViewController = hud.gameObject.AddComponent<TabViewController>();
        views.rewardViewController = Child("RewardView", canvas).AddComponent<RewardViewController>();
        Wire(views.rewardViewController);

        // Sized to the number of View values and indexed by (int)View, which assumes those values
        // run from 0 to count - 1. Slots not assigned here stay null.
        views.viewPrefabs = new BaseView[Enum.GetValues(typeof(View)).Length];
        views.viewPrefabs[(int)View.InternetWarningView] = ViewPrefab<BaseView>("InternetWarningView");
        views.viewPrefabs[(int)View.RewardTrophyCabnetView] = ViewPrefab<RewardTrophyCabnetView>("RewardTrophyCabnetView");
        // The same layout, keyed by NotificationViewType.
        var notices = views.notificationViewPrefabs = new BaseView[Enum.GetValues(typeof(NotificationViewType)).Length];
        notices[(int)NotificationViewType.DragonDenNotificationView] = ViewPrefab<DragonDenNotificatioView>("DragonDenNotificationView");
        notices[(int)NotificationViewType.PermitShopNotificationView] = ViewPrefab<PermitShopNotificatioView>("PermitShopNotificationView");
        notices[(int)NotificationViewType.ViralityOnBoardingView] = ViewPrefab<ViralityOnBoardingViewController>("ViralityOnBoardingView");
        notices[(int)NotificationViewType.ViralityPuzzlePieceFoundView] = ViewPrefab<ViralityPuzzlePieceFoundViewController>("ViralityPuzzlePieceFoundView");
        notices[(int)NotificationViewType.ShareUnlockedNewPet] = ViewPrefab<BaseView>("ShareUnlockedNewPetView");
        notices[(int)NotificationViewType.NewsNotificationView] = ViewPrefab<BaseView>("NewsNotificationView");

        // HUD sub-tabs, inactive until a tab opens them.
        var hudViews = views.newHudViewsController = canvas.gameObject.AddComponent<NewHudViewsController>();
        // Indexed by (int)HudView, like the view arrays above.
        hudViews.hudViewObjects = new GameObject[Enum.GetValues(typeof(HudView)).Length];
        hudViews.hudViewObjects[(int)HudView.DogHouseView] = Child("DogHouseView", canvas);
        hudViews.hudViewObjects[(int)HudView.PermitShopView] = Child("PermitShopView", canvas);
        var trophy = Child("TrophyCabnetView", canvas);
        // The cabinet's references are built before the view is stored and deactivated.
        BuildTrophyCabnetRefs(trophy.AddComponent<TrophyCabnetRefs>());
        hudViews.hudViewObjects[(int)HudView.TrophyCabnet] = trophy;
        var puzzle = Child("ViralityPuzzleView", canvas);
        BuildPuzzleView(puzzle.AddComponent<ViralityPuzzleViewController>());
        hudViews.hudViewObjects[(int)HudView.ViralityPuzzleView] = puzzle;
        // Deactivates every entry in hudViewObjects.
        foreach (var o in hudViews.hudViewObjects) o.SetActive(false);
    }

    static void BuildTrophyCabnetRefs(TrophyCabnetRefs refs)
    {
        refs.WoolImages = new Image[4];
        for (int i = 0; i < refs.WoolImages.Length; i++)
            refs.WoolImages[i] = Child("WoolImage" + i, refs.transform).AddComponent<Image>();
        // One TableView fills two fields. Both fields are set before Wire, which leaves non-empty
        // fields alone, so they are not replaced by placeholders.
        refs.trophyCabnet_tableView = refs.mainScroll = Child("Table", refs.transform).AddComponent<TableView>();
        Wire(refs);
        var cell = Engine.Prefab("TrophyCabnetItem");
        // Each table cell comes from this wired prefab.
        Wire(cell.AddComponent<TrophyCabnetItemRefs>());
        refs.commonItem = cell;
    }

    static void BuildPuzzleView(ViralityPuzzleViewController view)
    {
        // Six pieces, each hidden until it is shown.
        view.piecesList = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            view.piecesList[i] = Child("Piece" + i, view.transform);
            view.piecesList[i].SetActive(false);
        }
        // Wire runs after piecesList is set; it fills only single-object fields, not arrays.
        Wire(view);
        view.facebookFriendItem = FriendCell("FacebookFriendItem");
        view.facebookPlayingFriendItem = FriendCell("FacebookPlayingFriendItem");
    }

    static GameObject FriendCell(string name)
    {
        var cell = Engine.Prefab(name);
        // Gives the cell a 600 by 120 rect.
        cell.AddComponent<RectTransform>().rect = new Rect { width = 600, height = 120 };
        Wire(cell.AddComponent<FacebookFriendItemRefs>());
        return cell;
    }

    /// <summary>
    /// The scene's small components: the kennel carousel with its pets, ambient motion, the loading screen's cart,
    /// the scroll button, the egg, the merged rocks and the drag threshold.
    /// </summary>
    static void BuildSceneComponents(Scene s, Transform r)
    {
        var kennel = Child("KennelCarousel", r);
        s.carousel = kennel.AddComponent<ScrollRectSnapStatic>();
        s.carousel.content = Child("Content", kennel.transform).transform;
        // With a width of 300 and 3 items, CurrentItemNum is clamp(round(-x / 300), 0, 2). For
        // example, content at x -420 gives 1.4, which rounds to item 1, so Update eases the
        // content toward x -300.
        s.carousel.itemWidth = 300;
        s.carousel.itemCount = 3;
        s.kennelPets = new DragonAnimationController[3];
        for (int i = 0; i < 3; i++)
        {
            // Pets sit under the carousel content, so they move with it. Each one knows its index
            // and the carousel.
            var pet = s.kennelPets[i] = Child("KennelPet" + i, s.carousel.content).AddComponent<DragonAnimationController>();
            pet.anim = pet.gameObject.AddComponent<Animator>();
            pet.index = i;
            pet.scrollSnap = s.carousel;
        }
        var starter = Child("StarterPackPet", r);
        starter.AddComponent<StarterPAckDragonAnimaController>().anim = starter.AddComponent<Animator>();

        s.cloud = Child("Cloud", r, new Vector3(0, 20, 0)).AddComponent<PositionAnimation>();
        s.windmill = Child("Windmill", r).AddComponent<RotatePingPongAnimation>();
        // Rocks only around z, by an angle of 20.
        s.windmill.aroundX = false;
        s.windmill.aroundZ = true;
        s.windmill.angle = 20;
        Child("Sails", s.windmill.transform).AddComponent<RotationAroundAnimation>();

        var loadingScreen = Child("LoadingScreen", r);
        s.loading = loadingScreen.AddComponent<LoadingAnimController>();
        // Placed at (10,42,0) and scaled to 0.15 on every axis.
        s.loading.cart = Child("LoadingCart", loadingScreen.transform, new Vector3(10, 42, 0)).transform;
        s.loading.cart.localScale = new Vector3(0.15f, 0.15f, 0.15f);

        var scrollButton = Child("ScrollButton", r);
        s.scrollButton = scrollButton.AddComponent<UIScrollButtonAnimation>();
        var ring = Child("Ring", scrollButton.transform).AddComponent<Image>();
        // ringImage is not public, so it is set by reflection. GetField finds it only by this
        // exact name.
        typeof(UIScrollButtonAnimation).GetField("ringImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(s.scrollButton, ring);

        var egg = Child("DragonEgg", r);
        s.eggAnimator = egg.AddComponent<Animator>();
        egg.AddComponent<DragonEggSound>();
        // Attaches to the Hatch state a ResetAnimationState for the dragonState parameter, with
        // index 4 on enter and 0 on exit.
        s.eggAnimator.AddBehaviour("Hatch", new ResetAnimationState { stateName = "dragonState", stateIndexOnEnter = 4, stateIndexOnExit = 0 });

        var rocks = Child("Rocks", r);
        // Two cube rocks 2 units apart along x, each with its own Rock material.
        for (int i = 0; i < 2; i++)
        {
            var rock = Child("Rock" + i, rocks.transform, new Vector3(i * 2, 0, 0));
            rock.AddComponent<MeshFilter>().mesh = Cube();
            rock.AddComponent<MeshRenderer>().material = new Material { name = "Rock" };
        }
        s.mergedRocks = rocks.AddComponent<MeshMerger>();
        s.mergedRocks.meshFilters = new MeshFilter[0];

        var eventSystem = Child("EventSystem", r);
        eventSystem.AddComponent<EventSystem>();
        // DragCorrector sits on the same object as the EventSystem.
        s.dragCorrector = eventSystem.AddComponent<DragCorrector>();
    }

    /// <summary>A unit cube: 8 corners, 12 triangles.</summary>
    public static Mesh Cube()
    {
        var v = new Vector3[8];
        // Bit 0 of i gives x, bit 1 gives y and bit 2 gives z. For example, i = 5 (binary 101)
        // gives (1,0,1).
        for (int i = 0; i < 8; i++) v[i] = new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1);
        // The 36 indices make two triangles per face. The first face (0,2,1 and 1,2,3) uses
        // corners 0 to 3, the face at z = 0.
        return new Mesh
        {
            name = "Cube",
            vertices = v,
            normals = v,
            uv = new Vector2[8],
            triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 },
        };
    }

    static T ViewPrefab<T>(string name) where T : BaseView
    {
        // The view is added to a new prefab, then its empty references are filled with
        // placeholders.
        var view = Engine.Prefab(name).AddComponent<T>();
        Wire(view);
        return view;
    }

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        // Names count from 1, so a count of 5 gives Trophy1 to Trophy5.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + (i + 1) };
        return sprites;
    }

    public static GameObject Child(string name, Transform parent, Vector3 position = default)
    {
        var g = new GameObject(name);
        // The parent is set without keeping the world position, so the position given is local.
        // The default is the parent's origin.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// Fills a component's empty inspector references to engine objects with blank placeholder children named after
    /// the fields, as the prefab would hold them.
    /// </summary>
    static void Wire(Component c)
    {
        // c must derive from MonoBehaviour. The walk goes from the concrete type up to, but not
        // including, MonoBehaviour; DeclaredOnly makes each level list only its own fields,
        // private ones included.
        for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Skips a field when it is neither public nor marked SerializeField, or when it
                // already holds a live object. The o test uses Unity's bool conversion, so a
                // destroyed object counts as empty.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(c) is UnityEngine.Object o && o) continue;
                var type = f.FieldType;
                // GameObject, Transform and Sprite fields get a placeholder named after the field.
                // A component field gets a new child with that component, but only for UnityEngine
                // types or TableView; fields of any other type stay as they are.
                if (type == typeof(GameObject)) f.SetValue(c, Child(f.Name, c.transform));
                else if (type == typeof(Transform)) f.SetValue(c, Child(f.Name, c.transform).transform);
                else if (type == typeof(Sprite)) f.SetValue(c, new Sprite { name = f.Name });
                else if (typeof(Component).IsAssignableFrom(type) && (type.Namespace.StartsWith("UnityEngine") || type == typeof(TableView)))
                    f.SetValue(c, Child(f.Name, c.transform).AddComponent(type));
            }
    }
}
