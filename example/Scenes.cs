// The game's scenes, built in code as the scene files would hold them: each object with its
// components and inspector values, wired as the editor would wire them. Sprites are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The layer of parcels, the one Player's hitMask holds.</summary>
    const int ParcelLayer = 8;

    /// <summary>LevelsInfo's levelsCount as set in the menu scene.</summary>
    public static int levelsCount = 3;

    /// <summary>
    /// Engine.Load runs this with its building flag set, so Wake does nothing while the fields are
    /// wired; Awake and OnEnable run only after the whole scene exists, and never on the inactive
    /// panels until they are shown.
    /// </summary>
    public static void MainMenu()
    {
        var canvas = Obj("Canvas");
        var menu = Add<MainMenu>("MainMenu");
        menu.mainPanel = Obj("MainPanel", canvas);
        // Several panels hold buttons named Back, and two hold one named Exit; the host's screen
        // listing names such repeated buttons by their parent panel.
        Button(menu.mainPanel, "Play", menu.PlayButton);
        Button(menu.mainPanel, "Levels", menu.LevelsButton);
        Button(menu.mainPanel, "Settings", menu.SettingsButton);
        Button(menu.mainPanel, "Shop", menu.ShopButton);
        Button(menu.mainPanel, "Achievements", menu.AchievementsButton);
        Button(menu.mainPanel, "Exit", menu.BackButton);
        Button(menu.mainPanel, "MoreGames", null).gameObject.AddComponent<OpenURL>();
        menu.settingsPanel = Obj("SettingsPanel", canvas, false);
        Button(menu.settingsPanel, "Back", menu.BackButton);
        menu.levelsPanel = Obj("LevelsPanel", canvas, false);
        Button(menu.levelsPanel, "Back", menu.BackButton);
        menu.shopPanel = Obj("ShopPanel", canvas, false);
        Button(menu.shopPanel, "Back", menu.BackButton);
        menu.exitPanel = Obj("ExitPanel", canvas, false);
        Label(menu.exitPanel, "Question", "Exit the game?");
        Button(menu.exitPanel, "Exit", menu.ExitButton);
        Button(menu.exitPanel, "Back", menu.BackButton);
        menu.loadingPanel = Obj("LoadingPanel", canvas, false);
        Label(menu.loadingPanel, "Loading", "Loading...");
        menu.tutorialPanel = Obj("TutorialPanel", canvas, false);

        var info = Add<LevelsInfo>("LevelsInfo");
        info.hasLevels = true;
        info.levelsCount = levelsCount;
        info.useStars = true;
        info.container = Obj("Grid", menu.levelsPanel);
        // Prefab takes the object out of the live roots, so Live and Wake skip it; everything
        // parented to it below becomes part of the template that Instantiate copies.
        info.buttonPrefab = Engine.Prefab(Obj("Level")).AddComponent<Level>();
        var level = info.buttonPrefab;
        level.unlockImage = Art("level");
        level.lockImage = Art("lock");
        level.empty = Art("star-empty");
        level.fill = Art("star-full");
        level.LevelButton = Obj("LevelButton", level.gameObject);
        level.LevelButton.AddComponent<Image>();
        level.LevelButton.AddComponent<Button>();
        Label(level.LevelButton, "Number");
        // Engine.Copy clones arrays and remaps each element into the copied tree, so every copied
        // level button gets its own three star images, not the template's.
        level.stars = new[] { Add<Image>("Star1", level.gameObject), Add<Image>("Star2", level.gameObject), Add<Image>("Star3", level.gameObject) };

        // The managers that persist hold what they use as their children.
        var manager = Add<AchievementsManager>("Achievements");
        var panel = Add<AchievePanel>("AchievementsPanel", manager.gameObject, false);
        // Set is called with each type's exact private field names; a misspelt name makes GetField
        // return null and SetValue throw.
        Set(panel, "_backButton", Button(panel.gameObject, "Back", null));
        Set(panel, "_basePanel", Obj("List", panel.gameObject).transform);
        var banner = Add<AchieveBanner>("AchievementBanner", manager.gameObject, false);
        // When the banner is active, the animator adds the scaled deltaTime each frame and sends
        // OnAnimEnd once 2 s have passed: 100 host frames of 0.02 s at time scale 1, never at time
        // scale 0. Wake resets the timer each time the banner becomes active again.
        var show = banner.gameObject.AddComponent<Animator>();
        show.clipLength = 2f;
        show.endEvent = "OnAnimEnd";
        Set(banner, "_achievementImage", Add<Image>("BannerImage", banner.gameObject));
        Set(banner, "_achievementText", Label(banner.gameObject, "BannerText"));
        var item = Engine.Prefab(Obj("AchieveItem")).AddComponent<AchieveItem>();
        Set(item, "_image", Add<Image>("Image", item.gameObject));
        Set(item, "_text", Label(item.gameObject, "Title"));
        Set(manager, "_achievePrefab", item.gameObject);
        Set(manager, "_banner", banner);
        Set(manager, "_achievePanel", panel);
        // The images here and the texts below pair by index: image 0 goes with "First parcel".
        Set(manager, "_achieveImages", new[] { Art("medal-first-parcel"), Art("medal-collector"), Art("medal-rich") });
        Set(manager, "_achieveTexts", new[] { "First parcel", "Collector", "Rich" });

        Add<AdsManager>("AdsManager").AppKey = "example-app-key";
    }

    /// <summary>
    /// The host builds Level1 with canContinue true and Level2 and Level3 with false.
    /// </summary>
    public static void Level(bool canContinue)
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // 1 << 8 is 256; Physics.Raycast keeps only colliders whose layer bit is in the mask, so
        // only parcels can be hit, not the layer-0 triggers.
        camera.AddComponent<Player>().hitMask = 1 << ParcelLayer;

        var sound = Add<SoundManager>("Sound");
        AudioSource Source(string name) => Add<AudioSource>(name, sound.gameObject);
        sound.pickUp = Source("pickUp");
        sound.boxAccept = Source("boxAccept");
        sound.boxKick = Source("boxKick");
        sound.boxOpen = Source("boxOpen");
        sound.conveyer = Source("conveyer");
        sound.lose = Source("lose");

        var canvas = Obj("Canvas");
        var menu = Add<GameMenu>("GameMenu");
        menu.debug = true;
        menu.CanContinue = canContinue;
        menu.winMessage = "Level complete";
        menu.lostMessage = "Game over";
        menu.empty = Art("star-empty");
        menu.fill = Art("star-full");
        menu.gamePanel = Obj("GamePanel", canvas);
        Button(menu.gamePanel, "Pause", menu.OnPause);
        var controls = Obj("ControlsPanel", menu.gamePanel);
        // One panel per ControlType name, such as "JoystickPanel"; the Panel suffix also makes the
        // host list them.
        foreach (var type in System.Enum.GetNames(typeof(ControlsManager.ControlType))) Obj(type + "Panel", controls);
        // Set returns its component, so the two private fields are set in one chain.
        Set(Set(Add<ControlsManager>("ControlsManager"), "_rootPanel", controls), "_controlType", ControlsManager.ControlType.Joystick);
        menu.userPanel = Obj("UserPanel", canvas);
        menu.scorePanel = Obj("ScorePanel", canvas);
        menu.infoPanel = Obj("InfoPanel", canvas);
        menu.pausePanel = Obj("PausePanel", canvas, false);
        Label(menu.pausePanel, "Paused", "Paused");
        Button(menu.pausePanel, "Resume", menu.OnBack);
        Button(menu.pausePanel, "Restart", menu.OnRestart);
        Button(menu.pausePanel, "Menu", menu.OnMenu);
        menu.endPanel = Obj("EndPanel", canvas, false);
        menu.finalLabel = Label(menu.endPanel, "Final");
        menu.scoresLabel = Label(Obj("ScoreBox", menu.endPanel), "FinalScore");
        menu.highScoreLabel = Label(menu.endPanel, "BestScore");
        menu.nextLevelButton = Button(menu.endPanel, "NextLevel", menu.OnNextLevel).gameObject;
        Button(menu.endPanel, "Restart", menu.OnRestart);
        Button(menu.endPanel, "Menu", menu.OnMenu);
        menu.loadingPanel = Obj("LoadingPanel", canvas, false);
        Label(menu.loadingPanel, "Loading", "Loading...");
        menu.continuePanel = Obj("ContinuePanel", canvas, false);
        var continueMenu = menu.continuePanel.AddComponent<ContinueMenu>();
        continueMenu.FirstPanel = Obj("FirstPanel", menu.continuePanel);
        continueMenu.VideoAdButton = Button(continueMenu.FirstPanel, "Video", null);
        continueMenu.CancelButton = Button(continueMenu.FirstPanel, "Cancel", null);
        continueMenu.SecondPanel = Obj("SecondPanel", menu.continuePanel, false);
        continueMenu.ContinueButton = Button(continueMenu.SecondPanel, "Continue", null);

        var stats = Add<Stats>("Stats");
        // Conveyer moves each parcel by speed × deltaTime, 0.4 units per 0.02 s frame at this
        // speed.
        stats.conveyerSpeed = 20f;
        stats.missedBox = Label(menu.infoPanel, "Missed", "10/10");
        var showcase = Add<Parcels>("Showcase");
        // Items follow TextOfTutotrial.texts in order, so items[i] is the object for texts[i],
        // with index 0 the losing item.
        showcase.items = TextOfTutotrial.texts.Select(t => Obj(t.itemName, showcase.gameObject, false)).ToArray();
        showcase.itemName = Label(menu.infoPanel, "ItemName");
        showcase.itemCost = Label(menu.infoPanel, "ItemCost");
        showcase.score = Label(menu.scorePanel, "Score");
        showcase.highScore = Label(menu.scorePanel, "Best");

        // The belt runs along x: parcels start at the spawn point, pass TurnOff, then Destroyer.
        var spawn = Add<Spawn>("Spawn");
        spawn.transform.position = new Vector3(-40, 0, 0);
        spawn.packages = new[] { Parcel("Box"), Parcel("Crate") };
        Trigger("TurnOff", 36);
        Trigger("Destroyer", 40);
    }

    /// <summary>
    /// Builds a parcel template. Layer 8 lets the player's ray hit it. The Rigidbody makes
    /// Engine.Triggers treat its collider as a body. The disabled animator only starts timing once
    /// enabled, then sends ShowWhatInsidePackage after 1 s.
    /// </summary>
    static GameObject Parcel(string name)
    {
        var parcel = Engine.Prefab(Obj(name));
        parcel.layer = ParcelLayer;
        var package = parcel.AddComponent<Package>();
        parcel.AddComponent<Rigidbody>();
        parcel.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        var open = parcel.AddComponent<Animator>();
        open.clipLength = 1f;
        open.endEvent = "ShowWhatInsidePackage";
        open.enabled = false;
        parcel.AddComponent<Conveyer>();
        package.choiseOfAction = Obj("ActionMenu", parcel, false);
        // These listeners target the template's Package; Copy rebinds any listener whose target
        // lies in the copied tree, so each clone's buttons act on that clone.
        Button(package.choiseOfAction, "Skip", package.Skip);
        Button(package.choiseOfAction, "Kick", package.Kick);
        Button(package.choiseOfAction, "Open", package.Open);
        return parcel;
    }

    /// <summary>
    /// Makes a tagged trigger box 1 wide and 10 high and deep. A 2-unit parcel overlaps it when the
    /// x distance is under (1 + 2) / 2 = 1.5, so it enters TurnOff at x &gt; 34.5. From the spawn
    /// at -40 that takes 74.5 / 20 ≈ 3.7 s at normal speed.
    /// </summary>
    static void Trigger(string tag, float x)
    {
        var trigger = Add<Collider>(tag);
        trigger.gameObject.tag = tag;
        trigger.isTrigger = true;
        trigger.size = new Vector3(1, 10, 10);
        trigger.transform.position = new Vector3(x, 0, 0);
    }

    /// <summary>
    /// The object is parented first and then set active or inactive, so an inactive child is still
    /// built under its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        if (parent) obj.transform.SetParent(parent.transform);
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// A null action leaves the button without listeners; ContinueMenu and the achievement panel
    /// are given their buttons with none attached here.
    /// </summary>
    static Button Button(GameObject parent, string name, UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>Sets a private [SerializeField] as the inspector does.</summary>
    static T Set<T>(T component, string field, object value)
    {
        // GetField on typeof(T) finds only private fields declared on T itself, not those of base
        // classes.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
