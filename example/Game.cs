/*
 * Builds the game's two scenes out of plain objects and turns text commands into simulated player
 * input. Start registers the scene builders with Engine and loads one. Do dispatches each command
 * to a handler that turns the camera, presses a key or clicks a button while stepping frames,
 * waits, or reports what is active. The builders hand every object they make to the scripts'
 * fields before any frame runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class Game
{
    public static void Start(int scene)
    {
        Time.timeScale = 1;
        Engine.Quit = false;
        Engine.Scenes[0] = BuildLoadingScreen;
        Engine.Scenes[1] = BuildGrowRoom;
        Engine.LoadScene(scene);
    }

    /// <summary>
    /// Splits into at most two pieces, so the argument keeps its inner spaces: 'click SellAllBtn'
    /// gives command 'click' and argument 'SellAllBtn', and a blank line gives no words and an
    /// empty reply.
    /// </summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "": return "";
            case "aim": return Aim(argument);
            case "press": return Press(argument);
            case "click": return Click(argument);
            case "wait": return Wait(argument);
            case "show": return Show();
            default: return "Unknown command '" + words[0] + "': aim NAME, press KEY, click NAME, wait SECONDS, show.";
        }
    }

    static string Aim(string name)
    {
        GameObject target = Engine.Find(name);
        Camera camera = Camera.main;
        if (camera == null)
        {
            return "There is no view to turn here.";
        }
        if (target == null)
        {
            return "Nothing named '" + name + "' to aim at here.";
        }
        // The controller is read from the camera's parent, which BuildGrowRoom makes the Player
        // object carrying FirstPersonController.
        if (!camera.transform.parent.GetComponent<FirstPersonController>().enabled)
        {
            return "The view stays: first-person control is off.";
        }
        // Forward becomes the vector from camera to target: with the camera at (0, 1.7, 0) and the
        // Laptop at (0, 1, -3) it is (0, -0.7, -3), which Unity takes as a direction only.
        camera.transform.forward = target.transform.position - camera.transform.position;
        return "";
    }

    /// <summary>
    /// The key name must match a KeyCode member exactly, so 'e' is rejected where 'E' is accepted,
    /// and the reply lists every name.
    /// </summary>
    static string Press(string key)
    {
        if (!Enum.IsDefined(typeof(KeyCode), key))
        {
            return "Unknown key '" + key + "': " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ".";
        }
        KeyCode code = Enum.Parse<KeyCode>(key);
        Input.SetKeyDown(code);
        Engine.Frame();
        Input.SetKeyUp(code);
        Engine.Frame();
        return "";
    }

    static string Click(string name)
    {
        GameObject target = Engine.Find(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button == null)
        {
            return "No button named '" + name + "' here.";
        }
        // The first frame runs with the mouse pressed and only then is the button judged, so a
        // script reacting to that frame can disable or hide it first; a refused click still spends
        // both frames.
        Input.SetMouseButtonDown();
        Engine.Frame();
        bool clickable = button.isActiveAndEnabled && button.interactable;
        if (clickable)
        {
            // The handler MakeButton stored is called directly, outside any frame; the second
            // frame lets Update see what it changed.
            button.onClick();
        }
        Engine.Frame();
        return clickable ? "" : name + " can't be clicked now.";
    }

    static string Wait(string seconds)
    {
        float value;
        // Invariant culture makes '2.5' parse the same under any system locale, and
        // NumberStyles.Float also accepts a sign and an exponent.
        if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return "Wait how long? For instance: wait 5";
        }
        // Run rounds seconds / 0.02 to a frame count: 'wait 5' gives 250 frames, 'wait 0.01' gives
        // 0.5, which rounds to even 0, and a negative time runs none; Quit stops it early.
        Engine.Run(value);
        return "";
    }

    static string Show()
    {
        // One line per object active in the hierarchy follows, so the children of a deactivated
        // parent, such as UpgradesUI under MarketUI, drop out with it.
        List<string> lines = new List<string> { "Time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + ", cursor " + (Cursor.visible ? "shown" : "hidden") };
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            // A Text shows its words only while colour alpha times cross-faded alpha is above 0,
            // so a label faded to 0 lists just its name.
            lines.Add(text != null && text.color.a * text.FadeAlpha > 0 ? o.name + ": " + text.text : o.name);
        }
        return string.Join(Environment.NewLine, lines);
    }

    static void BuildLoadingScreen()
    {
        Make<LoadingImage>("LoadingImage").RotationSpeed = 90;
        Make<BackgroundAnimation>("Background").RotationSpeed = 5;
        Make<ForegroundAnimation>("Foreground").Speed = 10;
    }

    static void BuildGrowRoom()
    {
        // Fields are assigned after AddComponent but still inside LoadScene, before any Frame
        // sends Start, so each script's Start finds every reference below filled.
        GameObject player = Make("Player");
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        player.AddComponent<GameSaver>();
        PauseMenu pauseMenu = player.AddComponent<PauseMenu>();
        player.AddComponent<FirstPersonController>();
        player.AddComponent<AudioSource>();
        // The camera is a child of Player, tagged MainCamera because Unity's Camera.main finds
        // cameras by that tag, and is placed at height 1.7 in world space.
        GameObject camera = Make<Camera>("Main Camera", player.transform).gameObject;
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1.7f, 0);

        playerScript.curWeedTxt = Label("curWeedTxt");
        playerScript.curCashTxt = Label("curCashTxt");
        playerScript.LastCashTxt = Label("LastCashTxt");
        playerScript.LastWeedTxt = Label("LastWeedTxt");
        playerScript.WeedPlantAudio = Clip("WeedPlantAudio");
        playerScript.GrowthFinishAudio = Clip("GrowthFinishAudio");
        playerScript.PickupSound = Clip("PickupSound");

        ShowTutorial tutorial = Make<ShowTutorial>("Tutorial");
        tutorial.timeToFadeOut = 5;
        tutorial.TutorialText1 = Panel("TutorialText1", tutorial.transform, "Aim at a pot and press E to plant. Press E on a grown plant to harvest it.");
        tutorial.TutorialText2 = Panel("TutorialText2", tutorial.transform, "Press E on the laptop to sell your weed and buy upgrades.");
        Label("HintTxt", null, "Escape pauses the game.").gameObject.AddComponent<TextFadeOut>().timeToFadeOut = 5;

        pauseMenu.PauseMenuGO = Make("PauseMenuGO");
        MakeButton("ResumeBtn", pauseMenu.PauseMenuGO, pauseMenu.DisablePauseMenu);
        MakeButton("ControlsBtn", pauseMenu.PauseMenuGO, pauseMenu.ToggleControls);
        MakeButton("ExitBtn", pauseMenu.PauseMenuGO, pauseMenu.ExitGame);
        pauseMenu.ControlsGO = Make("ControlsGO");
        Label("ControlsTxt", pauseMenu.ControlsGO.transform, "Mouse: look. E: plant, harvest, use the laptop. Escape: pause.");
        MakeButton("ControlsBackBtn", pauseMenu.ControlsGO, pauseMenu.DisableControlsGO);

        // MarketUI is held by the player script while its Close button calls
        // PlayerScript.ExitLaptop; UpgradesUI is nested inside it, so hiding MarketUI hides the
        // upgrades too.
        playerScript.MarketUI = Make("MarketUI");
        MarketScript market = playerScript.MarketUI.AddComponent<MarketScript>();
        playerScript.MarketUI.AddComponent<AudioSource>();
        market.CurrentMoneyTxt = Label("CurrentMoneyTxt", playerScript.MarketUI.transform);
        market.CurrentWeedStockTxt = Label("CurrentWeedStockTxt", playerScript.MarketUI.transform);
        market.CurrentMarketPriceTxt = Label("CurrentMarketPriceTxt", playerScript.MarketUI.transform);
        market.MouseCursor = new Texture2D { name = "MouseCursor" };
        market.ClickSound = Clip("ClickSound");
        MakeButton("SellAllBtn", playerScript.MarketUI, market.SellAllWeed);
        MakeButton("UpgradesBtn", playerScript.MarketUI, market.OpenUpgrades);
        MakeButton("CloseBtn", playerScript.MarketUI, playerScript.ExitLaptop);
        market.UpgradesUI = Make("UpgradesUI", playerScript.MarketUI.transform);
        // The lamp and soil buttons are kept so that the Room's UpgradeShop gets these same
        // instances.
        Button lampButton = MakeButton("LampUpgradeBtn", market.UpgradesUI, market.UpgradeLights);
        Label("LampUpgradeBtnTxt", lampButton.transform, "Lamps: 20000$");
        Button soilButton = MakeButton("SoilAndFertilizerBtn", market.UpgradesUI, market.UpgradeSoilAndFertilizer);
        Label("SoilAndFertilizerBtnTxt", soilButton.transform, "Soil and fertilizer: 40000$");
        MakeButton("UpgradesBackBtn", market.UpgradesUI, market.ExitUpgrades);

        Place(Make("Laptop", null, "Laptop"), 0, 1, -3, 1).AddComponent<UpdatePrices>();
        UpgradeShop shop = Make<UpgradeShop>("Room");
        shop.BasicLamp1 = Make("BasicLamp1", shop.transform);
        shop.BasicLamp2 = Make("BasicLamp2", shop.transform);
        shop.UpgradedLamp1 = Make("UpgradedLamp1", shop.transform);
        shop.UpgradedLamp2 = Make("UpgradedLamp2", shop.transform);
        shop.LampUpgradeBtn = lampButton;
        shop.SoilAndFertilizerBtn = soilButton;
        Make<FanRotator>("Fan").RotationSpeed = 180;

        GameObject[] plants = new GameObject[4];
        // Slots i = 1..4 sit at x = 2i - 5, that is -3, -1, 1 and 3; only the first slot's tags
        // lack a number, giving WeedPlace, WeedPlace2, WeedPlace3, WeedPlace4.
        for (int i = 1; i <= 4; i++)
        {
            string number = i == 1 ? "" : i.ToString();
            Place(Make("WeedPlace" + i, null, "WeedPlace" + number), 2 * i - 5, 0.5f, 3, 0.6f);
            plants[i - 1] = Place(Make("WeedObject" + i, null, "GrowingWeed" + number), 2 * i - 5, 0.5f, 3, 1.2f);
            WeedGrow grow = plants[i - 1].AddComponent<WeedGrow>();
            grow.TimeEachGrowState = 5;
            // ToList builds the seven stage objects, WeedObject{i}Stage1 to Stage7, inside this
            // iteration; left lazy, the lambda would read the shared loop variable i after the
            // loop had moved it on.
            grow.WeedObjects = Enumerable.Range(1, 7).Select(s => Make("WeedObject" + i + "Stage" + s, plants[i - 1].transform)).ToList();
        }
        playerScript.WeedObject1 = plants[0];
        playerScript.WeedObject2 = plants[1];
        playerScript.WeedObject3 = plants[2];
        playerScript.WeedObject4 = plants[3];

        VisualStockWeed rack = Make<VisualStockWeed>("DryingRack");
        rack.Weeddry1 = Make("Weeddry1", rack.transform);
        rack.Weeddry2 = Make("Weeddry2", rack.transform);
        rack.Weeddry3 = Make("Weeddry3", rack.transform);
        rack.Weeddry4 = Make("Weeddry4", rack.transform);
        rack.Weeddry5 = Make("Weeddry5", rack.transform);
        rack.WeeddryFresh1 = Make("WeeddryFresh1", rack.transform);
        rack.WeeddryFresh2 = Make("WeeddryFresh2", rack.transform);
        rack.WeeddryFresh3 = Make("WeeddryFresh3", rack.transform);
        rack.WeeddryFresh4 = Make("WeeddryFresh4", rack.transform);
        rack.WeeddryFresh5 = Make("WeeddryFresh5", rack.transform);
    }

    /// <summary>
    /// An object gets Unity's default 'Untagged' tag unless a tag is given, and stays at the root
    /// when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        if (parent != null)
        {
            o.transform.SetParent(parent);
        }
        return o;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    static GameObject Panel(string name, Transform parent, string text)
    {
        GameObject panel = Make<Image>(name, parent).gameObject;
        Label(name + "Txt", panel.transform, text);
        return panel;
    }

    /// <summary>
    /// The handler is stored as the button's single action, which Click calls directly.
    /// </summary>
    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        Button button = Make<Button>(name, parent.transform);
        button.onClick = onClick;
        return button;
    }

    static GameObject Place(GameObject o, float x, float y, float z, float size)
    {
        o.transform.position = new Vector3(x, y, z);
        o.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        return o;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
