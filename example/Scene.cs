/*
 * Builds a test scene for the game's controllers in plain code. Build creates every object under
 * an inactive root, sets inspector values by assigning fields directly, and switches the root on
 * only at the end. Every object comes from Obj, which Label, Entries, Models, Path and Controller
 * wrap for text labels, numbered lists, alternative models, point paths and one object per
 * controller. Fill and Into then use reflection to give the remaining engine references blank
 * objects through Blank, with IsEngineType deciding which fields qualify. Fill skips any field
 * that already holds a value, so each assignment in Build has to come before the Fill call for
 * that component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out the scene the scripts expect: a GameObject for each controller with its inspector
/// values, the car, the buildings, the paths and the UI objects the controllers write to. A
/// reference the scene leaves empty is filled with a blank object named after the field.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Shared by the main camera's start rotation and the race camera rotation, so both look down
    /// at the same 45 degree pitch.
    /// </summary>
    static readonly Vector3 CameraTilt = new Vector3(45, 0, 0);

    /// <summary>
    /// Builds the scene under an inactive root, then switches it on, so that every object exists
    /// before the first Awake runs, as when a scene loads.
    /// </summary>
    public static GameObject Build()
    {
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        // Six colours. The array's length sets how many paint entries the paint panel gets, and
        // the same array becomes all three particle colour sets.
        Color[] paints = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0.5f, 0), new Color(1, 1, 1) };
        // Template holder. It is inactive and is not under the root, so switching the root on
        // never wakes the PlusText and Public Car templates kept in it.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        // From (0, 60, -60), the 45 degree tilt points the camera at the origin, since it drops 60
        // units over 60 units forward.
        GameObject cameraObject = Obj("Main Camera", root, new Vector3(0, 60, -60));
        cameraObject.transform.rotation = Quaternion.Euler(CameraTilt);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<UnityStandardAssets.ImageEffects.Twirl>();
        CameraMoveController cameraMove = cameraObject.AddComponent<CameraMoveController>();
        cameraMove.IsCameraUp = true;
        cameraMove.swipeSpeed = 0.05f;
        cameraMove.cameraFollowSmoothing = 3f;
        cameraMove.cameraLookSmoothing = 3f;
        // Each bound is a two-value array, and the start position (0, 60, -60) lies inside all
        // three pairs.
        cameraMove.boundsX = new float[] { -60, 60 };
        cameraMove.boundsY = new float[] { 20, 100 };
        cameraMove.boundsZ = new float[] { -120, 40 };

        Dictionary<Buildings, GameObject> buildings = new Dictionary<Buildings, GameObject>();
        // Indexed by each Buildings value cast to int, so this array needs an entry for every
        // value of the enum, or the loop throws IndexOutOfRangeException.
        Vector3[] places = { new Vector3(0, 0, 0), new Vector3(0, 0, 25), new Vector3(25, 0, 25), new Vector3(-25, 0, 0), new Vector3(25, 0, 0), new Vector3(-25, 0, 25) };
        foreach (Buildings b in Enum.GetValues(typeof(Buildings)))
        {
            GameObject building = Obj(b.ToString(), root, places[(int)b]);
            building.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
            ClickHandle click = building.AddComponent<ClickHandle>();
            click.building = b;
            // The camera stop sits 15 up and 20 in front of the building: a building at (25, 0,
            // 25) gets (25, 15, 5).
            click.cameraPosition = places[(int)b] + new Vector3(0, 15, -20);
            click.cameraRotation = new Vector3(35, 0, 0);
            click.objectsToFade = new GameObject[0];
            buildings[b] = building;
        }
        // Copied from the click handles so the camera controller and the buildings agree. This
        // needs the loop above to have filled the dictionary for every building read here.
        cameraMove.garageCameraPosition = buildings[Buildings.Garage].GetComponent<ClickHandle>().cameraPosition;
        cameraMove.officeCameraPosition = buildings[Buildings.Office].GetComponent<ClickHandle>().cameraPosition;
        cameraMove.aeroCameraPosition = buildings[Buildings.Aero].GetComponent<ClickHandle>().cameraPosition;
        cameraMove.paintCameraPosition = buildings[Buildings.Paint].GetComponent<ClickHandle>().cameraPosition;
        cameraMove.dynoCameraPosition = buildings[Buildings.Dyno].GetComponent<ClickHandle>().cameraPosition;
        cameraMove.shopCameraPosition = buildings[Buildings.Shop].GetComponent<ClickHandle>().cameraPosition;
        cameraMove.middlePosition = new Vector3(0, 40, -40);
        cameraMove.yearPosition = new Vector3(0, 90, -90);

        BuildingModelController models = Controller<BuildingModelController>(root);
        // Models places every model at the building's position and switches on only the first one.
        models.garages = Models(buildings[Buildings.Garage], "Garage Model", 4);
        models.paintGarages = Models(buildings[Buildings.Paint], "Paint Garage Model", 2);
        models.dynoGarages = Models(buildings[Buildings.Dyno], "Dyno Model", 2);
        models.windTunnels = Models(buildings[Buildings.Aero], "Wind Tunnel Model", 4);
        models.offices = Models(buildings[Buildings.Office], "Office Model", 4);
        models.garageLeft = Obj("garageLeft", buildings[Buildings.Garage], null, false);

        // The car starts at x 0, z -12, which is where every drive path out begins and every drive
        // path back ends.
        GameObject car = Obj("Car", root, new Vector3(0, 0, -12));
        car.AddComponent<BoxCollider>().size = new Vector3(4, 2, 6);
        CarMoveController carMove = car.AddComponent<CarMoveController>();
        carMove.baseSpeed = 10;
        carMove.maxSpeed = 30;
        carMove.acceleration = 10;
        carMove.minSpeed = 2;
        // Gives the car controller's empty engine references blank objects as children of the car.
        Fill(carMove, car);

        GameController game = Controller<GameController>(root);
        // Each path lists x, z pairs. driveToRacetrackPath runs (0,-12), (0,-40), (60,-40), and
        // racePath starts and ends at (60,-40), where the drive there ends and the drive back
        // begins. Each drive back retraces its drive there in reverse.
        game.driveToRacetrackPath = Path("driveToRacetrackPath", root, 0, -12, 0, -40, 60, -40);
        game.racePath = Path("racePath", root, 60, -40, 120, -40, 120, 40, 60, 40, 60, -40);
        game.driveFromRacetrackPath = Path("driveFromRacetrackPath", root, 60, -40, 0, -40, 0, -12);
        game.driveToPaintPath = Path("driveToPaintPath", root, 0, -12, 0, 18);
        game.driveFromPaintPath = Path("driveFromPaintPath", root, 0, 18, 0, -12);
        game.driveToDynoPath = Path("driveToDynoPath", root, 0, -12, 25, -12, 25, 18);
        game.driveFromDynoPath = Path("driveFromDynoPath", root, 25, 18, 25, -12, 0, -12);
        // Created inactive, so Countdown's OnEnable, and with it the countdown, starts only when
        // something switches the lights on.
        game.raceLights = Obj("raceLights", root, new Vector3(60, 5, -40), false);
        game.raceLights.AddComponent<RaceLightsEventHandle>();
        game.raceLights.AddComponent<Countdown>();
        game.raceCameraPosition = new Vector3(60, 40, -80);
        game.raceCameraRotation = CameraTilt;
        game.rollers = Models(buildings[Buildings.Dyno], "roller", 2);
        game.newRecordText = Label("newRecordText", root, "NEW RECORD!", false);
        game.everyDayBonus = Obj("everyDayBonus", root, new Vector3(-10, 0, -15), false);
        game.everyDayBonus.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
        game.everyDayBonus.AddComponent<ClickToShowUI>();
        game.minDriveOfferWait = 30;
        game.maxDriveOfferWait = 60;
        // Must follow the assignments above, since Fill skips fields that already hold a value.
        // Hand3D and ghostCar start switched off, and the other blanks start on.
        Fill(game, root, "Hand3D", "ghostCar");
        // The car model controller's blanks become children of the car object.
        Fill(Controller<CarModelController>(root), car);
        Controller<StateController>(root);
        Controller<StatsController>(root);
        Controller<TouchControl>(root);
        Controller<QuestController>(root);
        Controller<TicketsController>(root);
        Controller<GameServicesController>(root);
        Fill(Controller<GraphicsController>(root), root);
        Fill(Controller<ExplosionController>(root), root);

        // tutorialPanel is set before Fill, so Fill skips it. The tutorial's other blanks go
        // inside the inactive panel, so they stay asleep until the panel is shown.
        TutorialController tutorial = Controller<TutorialController>(root);
        tutorial.tutorialPanel = Obj("tutorialPanel", root, null, false);
        Fill(tutorial, tutorial.tutorialPanel);

        QuestUIController quest = Controller<QuestUIController>(root);
        quest.questWidget = Obj("QuestWidget", root, null, false);
        Fill(quest, quest.questWidget);

        UIController ui = Controller<UIController>(root);
        GameObject uiObject = ui.gameObject;
        // The plus-text template goes under the inactive prefab holder. Text is added before
        // PlusTextScript, and Fill then fills the script's remaining references inside the
        // template.
        ui.PlusTextPrefab = Obj("PlusText", prefabs);
        ui.PlusTextPrefab.AddComponent<Text>();
        ui.PlusTextPrefab.AddComponent<PlusTextScript>();
        Fill(ui.PlusTextPrefab.GetComponent<PlusTextScript>(), ui.PlusTextPrefab);
        ui.PlusTextParent = Obj("PlusTexts", uiObject);
        ui.GaragePanel = Obj("GaragePanel", uiObject, null, false);
        ui.PaintPanel = Obj("PaintPanel", uiObject, null, false);
        ui.DynoPanel = Obj("DynoPanel", uiObject, null, false);
        ui.AeroPanel = Obj("AeroPanel", uiObject, null, false);
        ui.OfficePanel = Obj("OfficePanel", uiObject, null, false);
        ui.ShopPanel = Obj("ShopPanel", uiObject, null, false);
        // Entry counts: 19 parts (as many as the part levels in SaveClass), 36 people, 20 sponsors
        // and one per paint colour.
        ui.partEntries = Entries("Part", ui.GaragePanel, 19);
        ui.peopleEntries = Entries("Person", ui.OfficePanel, 36);
        ui.sponsorEntries = Entries("Sponsor", ui.OfficePanel, 20);
        ui.paintEntries = Entries("Paint", ui.PaintPanel, paints.Length);
        GameObject[] buildingPanels = { ui.GaragePanel, ui.PaintPanel, ui.DynoPanel, ui.AeroPanel, ui.OfficePanel };
        // One label per panel, named by dropping "Panel", so GaragePanel gets a label called
        // Garage inside it. The result keeps the order Garage, Paint, Dyno, Aero, Office, and
        // ShopPanel gets no label.
        ui.buildingEntries = buildingPanels.Select(panel => Label(panel.name.Replace("Panel", ""), panel, "")).Select(g => g.GetComponent<Text>()).ToArray();
        ui.StatsText = Label("StatsText", ui.DynoPanel, "").GetComponent<Text>();
        ui.AdOfferPanel = Obj("AdOfferPanel", uiObject, null, false);
        ui.BuyOfferPanel = Obj("BuyOfferPanel", uiObject, null, false);
        ui.RateOfferPanel = Obj("RateOfferPanel", uiObject, null, false);
        ui.ResetBonusOfferPanel = Obj("ResetBonusOfferPanel", uiObject, null, false);
        ui.DriveOfferPanel = Obj("DriveOfferPanel", uiObject, null, false);
        ui.DrivePanel = Obj("DrivePanel", uiObject, null, false);
        // Into overwrites these fields even if they are already set. It puts the blanks, inactive,
        // inside the offer panels so that they show and hide with them.
        Into(ui, ui.AdOfferPanel, "AdRewardText", "TicketsText");
        Into(ui, ui.RateOfferPanel, "RateOfferText");
        Into(ui, ui.ResetBonusOfferPanel, "ResetBonusText");
        Into(ui, ui.DriveOfferPanel, "DriveOfferText");
        Into(ui, ui.DrivePanel, "DriveScoreText", "DriveTimeText", "DrivePrizeText", "ProgressBarFill");
        ui.DrivingHands = Label("DrivingHands", uiObject, "TAP!", false);
        ui.LoadingAdPanel = Label("LoadingAdPanel", uiObject, "Loading...", false);
        // Runs after the Into calls so those fields are skipped. Every remaining empty reference
        // gets a blank under the UI object, and the two unlock texts start off.
        Fill(ui, uiObject, "PaintUnlockText", "DynoUnlockText");

        IAPController iap = Controller<IAPController>(root);
        iap.buyOfferWait = 120;
        // The IAP controller's text lives inside the UI's buy offer panel, so that panel must
        // already exist here.
        Into(iap, ui.BuyOfferPanel, "buyOfferText");
        iap.moneyAmountTexts = Entries("MoneyPack", ui.ShopPanel, 5);

        ModalPanelController modal = Controller<ModalPanelController>(root);
        modal.modalPanelObject = Obj("modalPanelObject", modal.gameObject, null, false);
        // The modal panel is inactive, so none of its blanks wake until it is shown, and the four
        // named ones also start off. The reparenting below needs Fill to have created OKButton,
        // OKButtonText and the other fields it reads.
        Fill(modal, modal.modalPanelObject, "separators", "RPPlace", "MoneyPlace", "AdButton");
        // Each label sits in what hides it: a hidden button or cost hides its text.
        modal.OKButtonText.transform.SetParent(modal.OKButton.transform);
        modal.RealMoneyText.transform.SetParent(modal.realMoneyButton.transform);
        modal.RPText.transform.SetParent(modal.RPPlace.transform);
        modal.MoneyText.transform.SetParent(modal.MoneyPlace.transform);
        modal.OKButtonText.text = "OK";

        AnimationController animation = Controller<AnimationController>(root);
        // Gives every Animator field a blank Animator first. The loop below reads only public
        // fields through GetFields(), finds each of them set, and marks it hidden.
        Fill(animation, root);
        // The panels' clips start hidden.
        foreach (FieldInfo field in typeof(AnimationController).GetFields().Where(f => f.FieldType == typeof(Animator)))
            ((Animator)field.GetValue(animation)).SetBool("isHidden", true);
        Controller<SaveController>(root);
        Controller<MoneyController>(root);
        AdController ads = Controller<AdController>(root);
        ads.minAdWait = 60;
        ads.maxAdWait = 120;
        Controller<NotificationController>(root);
        ParticlesController particles = Controller<ParticlesController>(root);
        // All three colour sets share the one paints array rather than copies of it.
        particles.colors = paints;
        particles.colors2 = paints;
        particles.colors3 = paints;
        Fill(particles, particles.gameObject);
        SoundsController sounds = Controller<SoundsController>(root);
        Fill(sounds, sounds.gameObject);
        // The sliders are Fill's blanks, so the listeners can be hooked only after Fill has run.
        sounds.soundsSlider.onValueChanged.AddListener(sounds.SoundSliderHandle);
        sounds.musicSlider.onValueChanged.AddListener(sounds.MusicSliderHandle);
        Controller<OpenURL>(root).URL = "https://example.com/";
        Controller<PluginsController>(root);
        LanguageController language = Controller<LanguageController>(root);
        Fill(language, language.gameObject);

        PublicCarPoolController traffic = Controller<PublicCarPoolController>(root);
        traffic.poolSize = 4;
        // The pool's one template sits under the inactive prefab holder, and its move script is
        // added there.
        traffic.prefabs = new[] { Obj("Public Car", prefabs) };
        traffic.prefabs[0].AddComponent<PublicCarMoveScript>();
        traffic.parent = Obj("traffic", root);
        traffic.spawnPositionTopRight = new Vector3(80, 0, 60);
        traffic.spawnPositionTopLeft = new Vector3(-80, 0, 60);
        traffic.spawnPositionBottomRight = new Vector3(80, 0, 55);
        traffic.spawnPositionBottomLeft = new Vector3(-80, 0, 55);
        traffic.topRotation = new Vector3(0, 90, 0);
        traffic.bottomRotation = new Vector3(0, -90, 0);
        traffic.cooldownMin = 5;
        traffic.cooldownMax = 10;
        traffic.speedMin = 5;
        traffic.speedMax = 10;

        foreach (HelpUIs help in Enum.GetValues(typeof(HelpUIs)))
        {
            // Icons line up along z 45, 4 apart starting from x -50: the value that casts to 0
            // sits at x -50, and the value 3 sits at x -38.
            GameObject icon = Obj("Help" + help, root, new Vector3(-50 + 4 * (int)help, 0, 45));
            icon.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
            ShowHelpUI show = icon.AddComponent<ShowHelpUI>();
            show.helpUI = help;
            // The click handler is given the ShowHelpUI on its own icon.
            icon.AddComponent<ClickHelpUI>().helpUI = show;
        }
        GameObject steam = Obj("Steam", root, new Vector3(40, 0, -30));
        steam.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        steam.AddComponent<SteamClickHandle>();

        // Switching the root on wakes, in one pass, every object whose own flag is on. Objects
        // created inactive wait until something activates them.
        root.SetActive(true);
        return root;
    }

    static GameObject Obj(string name, GameObject parent, Vector3? position = null, bool active = true)
    {
        // The active flag is applied last. An object created under an inactive parent stays asleep
        // even when its own flag is on.
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent.transform);
        if (position.HasValue)
            g.transform.position = position.Value;
        g.SetActive(active);
        return g;
    }

    static GameObject Label(string name, GameObject parent, string text, bool active = true)
    {
        GameObject g = Obj(name, parent, null, active);
        // The Text is added after Obj has set the active flag, so it wakes at once only if the
        // whole parent chain is already active.
        g.AddComponent<Text>().text = text;
        return g;
    }

    static Text[] Entries(string name, GameObject panel, int count)
    {
        // Names count from 0: Entries("Part", panel, 19) gives Part 0 to Part 18, each with empty
        // text.
        return Enumerable.Range(0, count).Select(i => Label(name + " " + i, panel, "").GetComponent<Text>()).ToArray();
    }

    /// <summary>
    /// Fills the named fields of the component with blank objects under the given parent.
    /// </summary>
    static void Into(Component component, GameObject parent, params string[] fields)
    {
        // Type.GetField(name) finds public fields only. Each name must be a public field of the
        // component spelled exactly, or field is null and SetValue throws. The field is
        // overwritten even if it already held a value, and its blank always starts inactive.
        foreach (string name in fields)
        {
            FieldInfo field = component.GetType().GetField(name);
            field.SetValue(component, Blank(name, field.FieldType, parent, false));
        }
    }

    static T Controller<T>(GameObject root) where T : Component
    {
        // The object is named after the type, for example UIController, and is active, so the
        // component wakes when the root is switched on.
        return Obj(typeof(T).Name, root).AddComponent<T>();
    }

    static GameObject[] Models(GameObject building, string name, int count)
    {
        // Names count from 1, and only the first model is on. A count of 4 gives Garage Model 1 on
        // and 2 to 4 off, all at the building's position.
        return Enumerable.Range(1, count).Select(i => Obj(name + " " + i, building, building.transform.position, i == 1)).ToArray();
    }

    /// <summary>
    /// A path object whose children are its points, in order (x, z pairs on the ground).
    /// </summary>
    static GameObject Path(string name, GameObject root, params float[] xz)
    {
        // Values are read in pairs, so an odd count makes xz[i + 1] throw. Six values give three
        // points, point 0 to point 2, and the path object itself starts inactive.
        GameObject path = Obj(name, root, null, false);
        for (int i = 0; i < xz.Length; i += 2)
            Obj(name + " point " + i / 2, path, new Vector3(xz[i], 0, xz[i + 1]));
        return path;
    }

    /// <summary>
    /// Fills each empty engine reference of the component with a blank object named after the
    /// field; the named ones start switched off.
    /// </summary>
    public static void Fill(Component component, GameObject parent, params string[] inactive)
    {
        // Covers public fields and private [SerializeField] ones, minus [HideInInspector] ones. An
        // array field counts as empty when it is null or has length zero, and then gets a single
        // blank named after the field plus " 0". A non-array field is filled only when null. The
        // inactive list is matched against the bare field name.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if ((!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || field.GetCustomAttribute<HideInInspector>() != null)
                continue;
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // For example, a null Text field or an empty Animator[] gets a blank. A float, a
            // string or a reference to one of the game's own scripts is left alone.
            if (!IsEngineType(type) || (field.GetValue(component) != null && !(field.GetValue(component) is Array a && a.Length == 0)))
                continue;
            if (field.FieldType.IsArray)
            {
                Array array = Array.CreateInstance(type, 1);
                array.SetValue(Blank(field.Name + " 0", type, parent, inactive.Contains(field.Name)), 0);
                field.SetValue(component, array);
            }
            else
                field.SetValue(component, Blank(field.Name, type, parent, inactive.Contains(field.Name)));
        }
    }

    static bool IsEngineType(Type type)
    {
        // True only for UnityEngine.Object types in a UnityEngine or UnityStandardAssets
        // namespace, UnityEngine.UI included. Game scripts in the global namespace have a null
        // Namespace, so references between controllers are never blanked.
        return typeof(UnityEngine.Object).IsAssignableFrom(type)
            && type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace.StartsWith("UnityStandardAssets"));
    }

    static object Blank(string name, Type type, GameObject parent, bool inactive)
    {
        // Engine types that are neither a GameObject nor a component are built with their
        // parameterless constructor and get no object in the scene.
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            return Activator.CreateInstance(type);
        // When inactive is asked for, the blank's object starts off, so the Awake of its component
        // waits until it is switched on.
        GameObject g = Obj(name, parent, null, !inactive);
        if (type == typeof(GameObject))
        {
            // A GameObject blank carries a MeshFilter and a MeshRenderer. A Transform blank is the
            // new object's own transform, and any other component type is added to the new object.
            g.AddComponent<MeshFilter>();
            g.AddComponent<MeshRenderer>();
            return g;
        }
        return type == typeof(Transform) ? g.transform : g.AddComponent(type);
    }
}

/// <summary>
/// The countdown lights' clip: when the lights come on, the animation event fires after the
/// countdown's length.
/// </summary>
public class Countdown : MonoBehaviour
{
    /// <summary>
    /// Seconds from the lights coming on to LightsEnded.
    /// </summary>
    public float length = 3f;

    void OnEnable()
    {
        // Every enable starts a fresh wait, so switching the lights off and on again starts the
        // count over from length.
        StartCoroutine(Lights());
    }

    System.Collections.IEnumerator Lights()
    {
        yield return new WaitForSeconds(length);
        // Needs a RaceLightsEventHandle on the same object, as Build adds. Without one,
        // GetComponent gives null and this line throws.
        GetComponent<RaceLightsEventHandle>().LightsEnded();
    }
}
