/*
 * Builds the three scenes in code. Register gives Engine one builder per scene name, and Engine
 * runs that builder after a load, once the old objects have been dropped. Each builder creates
 * live objects through Make, sets script fields, links templates made through Prefab and attaches
 * button listeners through MakeButton. Templates come from Engine.Prefab, so they are never in the
 * active list themselves; only their Instantiate copies, named with "(Clone)", take part in
 * frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes as the engine would load them: objects, components, field values,
/// prefabs and button listeners. Empty named sprites and clips stand for the art and sound.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the strings given to LoadScene, because Frame looks up
        // builders[scene] and an unknown name throws KeyNotFoundException.
        Engine.RegisterScene("StartScreen", StartScreen);
        Engine.RegisterScene("WorldScene", WorldScene);
        Engine.RegisterScene("GameOverScene", GameOverScene);
    }

    static void StartScreen()
    {
        var canvas = Make("StartCanvas");
        canvas.AddComponent<Canvas>();
        var controller = canvas.AddComponent<StartCanvasController>();
        controller.startScreenPanel = Make("startScreenPanel", canvas);
        // The Start and Quit buttons have no label Text, so their object names are what "click
        // Start" and "click Quit" match.
        MakeButton("Start", controller.startScreenPanel, controller.StartGame);
        MakeButton("Quit", controller.startScreenPanel, controller.Quit);
        controller.startMessagePanel = Make("startMessagePanel", canvas);
        MakeText("missionText", controller.startMessagePanel);
        controller.beginBtn = MakeButton("Begin", canvas, controller.BeginGameplay);
    }

    static void WorldScene()
    {
        // The bot starts at (0, 1), which is where the day-restart test expects it to be put back.
        // Its Rigidbody2D makes it a side that Contacts checks against every other collider.
        var bot = Make("Player", null, 0, 1);
        bot.tag = "Player";
        var player = bot.AddComponent<player>();
        player.speed = 10;
        player.maxBatteryLife = 30;
        player.batteryLife = 30;
        bot.AddComponent<Rigidbody2D>();
        bot.AddComponent<BoxCollider2D>();
        bot.AddComponent<SpriteRenderer>();
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().target = bot.transform;

        var world = Make("World").AddComponent<world>();
        // The tile, time stabilizer and nuclear core templates get no collider, so their copies
        // never send or receive contact messages.
        world.tilePrefab = Prefab("Tile", false);
        world.tilePrefab.AddComponent<TileController>();
        world.rubblePrefab = Prefab("Rubble", true);
        var rubble = world.rubblePrefab.AddComponent<rubble>();
        rubble.timeToClear = 2;
        rubble.sweepAudio = Clip("sweep");
        world.cratePrefab = Prefab("Crate", true);
        world.cratePrefab.AddComponent<Destructable>().deconstructAudio = Clip("deconstruct");
        world.tablePrefab = Prefab("Table", true);
        world.stovePrefab = Prefab("Stove", true);
        world.fireExtinguisherPrefab = Prefab("FireExtinguisher", true);
        world.fireExtinguisherPrefab.AddComponent<FireExtinguisherController>();
        world.burningDebrisPrefab = Prefab("BurningDebris", true);
        world.burningDebrisPrefab.AddComponent<BurningDebrisController>().fireExtinguishAudio = Clip("extinguish");
        world.timeStabilizerPrefab = Prefab("TimeStabilizer", false);
        // This template bypasses Prefab, so it gets neither a sprite nor a collider.
        world.messageManagerPrefab = Engine.Prefab("NewDay");
        world.messageManagerPrefab.AddComponent<newDay>();

        var messages = Make("MessageSystem");
        messages.AddComponent<MessageSystemManager>();
        // The Message Text is a child, which is how the tests reach it through
        // GetComponentInChildren.
        MakeText("Message", messages);
        var fabricator = Make("Fabricator").AddComponent<fabricator>();
        fabricator.fabricateAudio = Clip("fabricate");

        var hud = Make("HUD");
        var ui = hud.AddComponent<UserInterfaceController>();
        ui.scrapValue = MakeText("scrapValue", hud);
        ui.batteryPercentText = MakeText("batteryPercentText", hud);
        // The child Text carries the label and shares the button's name. Label therefore reads
        // "Open Fabricator", while reports list the text as "fabricatorBtn: Open Fabricator".
        ui.fabricatorBtn = MakeButton("fabricatorBtn", hud, ui.displayFabricatorShop, "Open Fabricator");
        ui.placeTimeStabilizerBtn = MakeButton("Place Time Stabilizer", hud, ui.placeTimeStabilizer);
        var shop = Make("fabricatorCanvas", hud);
        ui.fabricatorCanvas = shop.AddComponent<Canvas>();
        // An empty label still creates a child Text for a script to fill. While that text is
        // empty, Label falls back to the name batteryUpgradeBtn.
        ui.batteryUpgradeBtn = MakeButton("batteryUpgradeBtn", shop, fabricator.purchaseBatteryUpgrade, "");
        ui.weldingArmBtn = MakeButton("weldingArmBtn", shop, fabricator.purchaseWeldingArmUpgrade, "");
        ui.gravityTreadsBtn = MakeButton("gravityTreadsBtn", shop, fabricator.purchaseGravityTreads, "Gravity Treads (150)");
        ui.miniNuclearCoreBtn = MakeButton("miniNuclearCoreBtn", shop, fabricator.purchaseMiniNuclearCore, "Mini Nuclear Core (350)");
        // With no label, the button's own name is what the look command lists and the click
        // command matches.
        MakeButton("Time Stabilizer (200)", shop, fabricator.purchaseTimeStabilizer);

        var pad = Make("SecurityPad", null, 11, 8);
        pad.AddComponent<BoxCollider2D>();
        var keypad = pad.AddComponent<SecurityPadController>();
        var padCanvas = Make("securityPadCanvas", pad);
        ui.securityPadCanvas = padCanvas.AddComponent<Canvas>();
        Make("codeField", padCanvas).AddComponent<InputField>();
        for (var n = 0; n < 10; n++)
        {
            // Each pass copies n into its own variable. Without the copy, every lambda would
            // capture the one loop variable and every digit button would send 10.
            var digit = n;
            // The buttons are named "0" to "9", so "click 7" presses them.
            MakeButton(n.ToString(), padCanvas, () => keypad.onBtnPress(digit));
        }
        MakeButton("Clear", padCanvas, keypad.clear);
        MakeButton("Submit", padCanvas, keypad.submit);

        // Positions are world coordinates, and the tests look these doors up by name.
        MakeDoor("DoorToMess", 5, 12);
        MakeDoor("DoorToControlRoom", -1, 5);
        MakeDoor("DoorToEngineRoom", 12, 5);

        var panel = Make("ControlPanel", null, -12, 9);
        panel.AddComponent<BoxCollider2D>();
        panel.AddComponent<ControlPanelController>().hackerAudio = Clip("hacker");
        var engine = Make("Engine", null, 16, -1);
        engine.AddComponent<BoxCollider2D>();
        engine.AddComponent<EngineController>().nuclearCorePrefab = Prefab("NuclearCore", false);
    }

    static void GameOverScene()
    {
        var ship = Make("Ship");
        ship.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "ship" };
        MakeButton("Exit", null, ship.AddComponent<ShipController>().exit);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        // The constructor makes the object live, adding it to Engine's list in creation order.
        // That order is the order of reports and of the look command.
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        // The position is set before the parent, and setting a parent moves nothing, so x and y
        // stay world coordinates even for children.
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>A button shown with its name, or with a child Text where one is given.</summary>
    static Button MakeButton(string name, GameObject parent, Action onClick, string label = null)
    {
        var button = Make(name, parent);
        // The label Text is created first as a child and takes the same name as its button.
        if (label != null)
            MakeText(name, button).text = label;
        var made = button.AddComponent<Button>();
        made.onClick.AddListener(onClick);
        return made;
    }

    static Text MakeText(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    static GameObject Prefab(string name, bool collider)
    {
        var prefab = Engine.Prefab(name);
        // The sprite is named after the template, so copies can be told apart by sprite name.
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        // Only templates built with a collider produce copies that touch the bot in Contacts.
        if (collider)
            prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }

    static void MakeDoor(string name, float x, float y)
    {
        var door = Make(name, null, x, y);
        door.tag = "Door";
        // The same Sprite object goes to the renderer and to doorClosedSprite, and the tests check
        // the sprite names "door closed" and "door open".
        var closed = new Sprite { name = "door closed" };
        door.AddComponent<SpriteRenderer>().sprite = closed;
        // The Rigidbody2D makes each door a side that Contacts checks against every collider
        // within one unit.
        door.AddComponent<Rigidbody2D>();
        door.AddComponent<BoxCollider2D>();
        var controller = door.AddComponent<DoorController>();
        controller.doorClosedSprite = closed;
        controller.doorOpenSprite = new Sprite { name = "door open" };
        controller.weldingAudio = Clip("welding");
    }

    /// <summary>
    /// Each call makes a new clip, so clips that share a name are still distinct objects.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
