/*
 * These xUnit tests play the game through Session commands, then read or set script fields
 * directly to check the results. Most start with EnterWorld, which clicks Start, waits until Begin
 * appears, enters WorldScene and keeps the player and world scripts. Touch puts the bot on an
 * object and runs one frame so contacts fire. Lone picks a copy with no other collider within one
 * unit, so only one job starts. The engine stub is one static world, so each new Session reloads
 * over shared state and the tests cannot run side by side.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private Session session;
    private player bot;
    private world world;

    /// <summary>Starts the game as a player does and enters WorldScene.</summary>
    private void EnterWorld()
    {
        session = new Session();
        session.Run("click Start");
        // Waiting 28 s runs 1400 frames, just past the point where Begin appears, as the
        // title-screen test pins down.
        session.Run("wait 28");
        session.Run("click Begin");
        bot = Object.FindObjectOfType<player>();
        world = Object.FindObjectOfType<world>();
    }

    /// <summary>
    /// Matches only Instantiate copies, never templates, because templates are not live and so
    /// never appear in Active.
    /// </summary>
    private static GameObject[] Clones(string name) => Engine.Active().Where(o => o.name == name + "(Clone)").ToArray();

    /// <summary>A clone that no other collider touches, so touching it starts one job alone.</summary>
    private GameObject Lone(string name) => Clones(name).First(o => !Engine.Active().Any(other =>
        other != o && other != bot.gameObject && other.GetComponent<Collider2D>() != null &&
        Math.Abs(other.transform.position.x - o.transform.position.x) < 1 && Math.Abs(other.transform.position.y - o.transform.position.y) < 1));

    private string Touch(GameObject target)
    {
        // Placing the bot exactly on the target makes dx and dy zero, well under the one-unit
        // contact range. The single frame of "wait 0.02" then sends the enter messages, and the
        // returned report carries any message text they set.
        bot.transform.position = target.transform.position;
        return session.Run("wait 0.02");
    }

    /// <summary>
    /// Single throws unless exactly one active object has the name.
    /// </summary>
    private static GameObject Named(string name) => Engine.Active().Single(o => o.name == name);

    private static string Message() => Object.FindObjectOfType<MessageSystemManager>().GetComponentInChildren<Text>().text;

    /// <summary>
    /// Looks the player up again rather than using the bot field, so it also works after a fresh
    /// Session.
    /// </summary>
    private static bool Owns(string id) => Object.FindObjectOfType<player>().activeUpgrades.Contains(id);

    [Fact]
    public void TitleScreenShowsTheMissionThenBeginsOrQuits()
    {
        session = new Session();
        session.Run("click Start");
        // At 27.9 s Begin is still absent, and 0.1 s later it is listed. This fixes when the
        // mission text ends.
        session.Run("wait 27.9");
        Assert.DoesNotContain("[Begin]", session.Run("look"));
        Assert.Contains("[Begin]", session.Run("wait 0.1") + session.Run("look"));
        Assert.Contains(".... Good luck ....", Named("missionText").GetComponent<Text>().text);
        Assert.Contains("== WorldScene ==", session.Run("click Begin"));
        // A fresh Session reloads StartScreen and resets hasQuit, so only this click can set the
        // flag.
        new Session().Run("click Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void WorldSceneBuildsTheFourRoomsAndGreets()
    {
        EnterWorld();
        var tiles = Engine.Active().Select(o => o.GetComponent<TileController>()).Where(t => t != null).GroupBy(t => t.owner);
        // GroupBy keeps the order in which owners first appear, so the string also checks the
        // order in which rooms are built.
        Assert.Equal("MAIN_ROOM 110, MESS_HALL 165, CONTROL_ROOM 100, ENGINE_ROOM 60", string.Join(", ", tiles.Select(g => g.Key + " " + g.Count())));
        Assert.Equal(new[] { 30, 5, 4, 1, 25 }, new[] { "Rubble", "Crate", "Table", "Stove", "BurningDebris" }.Select(n => Clones(n).Length));
        Assert.Equal(new Vector3(7, 28, 0), Clones("FireExtinguisher").Single().transform.position);
        // Four digits, with no leading zero.
        Assert.Matches("^[1-9][0-9]{3}$", world.securityCode);
        Assert.StartsWith("My battery is badly damaged.", Message());
    }

    [Fact]
    public void AxesMoveTheBotUnlessFrozenOrPausedAndTheCameraTrails()
    {
        EnterWorld();
        // Vertical -1 for 0.5 s is 25 frames at speed 10 and 0.02 s per frame, which gives 5
        // units: y goes from 1 to -4.
        session.Run("move 0 -1 0.5");
        Assert.Equal(-4f, bot.transform.position.y, 3);
        var camera = Object.FindObjectOfType<CameraFollow>().transform.position;
        Assert.Equal(-10f, camera.z);
        // The camera sits somewhere between its start and the bot, so it trails rather than
        // snapping. Its z stays at -10.
        Assert.InRange(camera.y, -3.9f, 0.9f);
        bot.canMove = false;
        session.Run("move 0 -1 0.5");
        bot.canMove = true;
        session.Run("click Open Fabricator");
        session.Run("move 0 -1 0.5");
        // Neither move had any effect: the first because the bot was frozen, the second because
        // the open fabricator paused the game.
        Assert.Equal(-4f, bot.transform.position.y, 3);

        // The wall has a collider but no body, so only the bot's side detects the overlap. The
        // bot's velocity must be zero afterwards.
        var wall = new GameObject("Wall") { tag = "wall" };
        wall.AddComponent<BoxCollider2D>();
        bot.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Touch(wall);
        Assert.Equal(Vector2.zero, bot.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void BatteryDrainsWhileRunningAndTheHudShowsIt()
    {
        EnterWorld();
        // The battery starts at 30, and after one running second the HUD reads 29%.
        Assert.Contains("batteryPercentText: Battery: 29%", session.Run("wait 1"));
        world.scrap = 7;
        // At 10.4 the HUD shows 10% in red, and scrap 7 shows as "7".
        bot.batteryLife = 10.4f;
        session.Run("wait 0.02");
        var ui = Object.FindObjectOfType<UserInterfaceController>();
        Assert.Equal(("Battery: 10%", Color.red, "7"), (ui.batteryPercentText.text, ui.batteryPercentText.color, ui.scrapValue.text));
        session.Run("click Open Fabricator");
        // With the fabricator open the game is paused, so the battery must not drain.
        var paused = bot.batteryLife;
        session.Run("wait 1");
        Assert.Equal(paused, bot.batteryLife);
    }

    [Fact]
    public void DeadBatteryRestartsTheDayTenSecondsLater()
    {
        EnterWorld();
        // Giving these upgrades lets the test check what a new day takes away: the extinguisher
        // must go, and the door opened with the treads must close again.
        bot.activeUpgrades.AddRange(new[] { "GRAVITY_TREADS", "FIRE_EXTINGUISHER" });
        var door = Named("DoorToControlRoom");
        Touch(door);
        var code = world.securityCode;
        bot.batteryLife = 0.01f;
        // 0.01 left runs out within this 0.1 s, which freezes the bot.
        session.Run("wait 0.1");
        Assert.False(bot.canMove);
        session.Run("wait 9.8");
        // At 9.9 s after the battery died nothing has been reset yet. By 10.2 s the day has
        // restarted.
        Assert.Equal(30, Clones("Rubble").Length);
        session.Run("wait 0.3");
        Assert.Equal(new Vector3(0, 1, 0), bot.transform.position);
        Assert.InRange(bot.batteryLife, 29.8f, 30f);
        Assert.True(bot.canMove);
        // The restart spawns a fresh set next to what was left: rubble 30 becomes 60, crates 5
        // become 10, and debris 25 becomes 50.
        Assert.Equal((60, 10, 50), (Clones("Rubble").Length, Clones("Crate").Length, Clones("BurningDebris").Length));
        Assert.Equal("door closed", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.NotNull(door.GetComponent<BoxCollider2D>());
        Assert.False(Owns("FIRE_EXTINGUISHER"));
        Assert.NotEqual(code, world.securityCode);
    }

    [Fact]
    public void RubbleFreezesTheBotAndPaysOutsideNewDayMode()
    {
        EnterWorld();
        var rubble = Lone("Rubble");
        Touch(rubble);
        Assert.False(bot.canMove);
        // Rubble takes 2 s to clear, so 2.1 s is just past it. The pay is 1 to 3 scrap.
        session.Run("wait 2.1");
        Assert.InRange(world.scrap, 1, 3);
        Assert.True(bot.canMove);
        Assert.DoesNotContain(rubble, Engine.Active());

        var scrap = world.scrap;
        // In new-day mode the rubble neither pays nor disappears, and the bot stays frozen.
        world.inNewDayMode = true;
        rubble = Lone("Rubble");
        Touch(rubble);
        session.Run("wait 2.1");
        Assert.Equal(scrap, world.scrap);
        Assert.Contains(rubble, Engine.Active());
        Assert.False(bot.canMove);
    }

    [Fact]
    public void CrateIsDeconstructedIntoRubbleAtItsPlace()
    {
        EnterWorld();
        var crate = Lone("Crate");
        Touch(crate);
        Assert.False(bot.canMove);
        // After 4 s the crate is gone and a rubble copy stands at its exact position.
        session.Run("wait 4");
        Assert.DoesNotContain(crate, Engine.Active());
        Assert.Contains(Clones("Rubble"), r => r.transform.position.Equals(crate.transform.position));
    }

    [Fact]
    public void ExtinguisherLetsTheBotPutOutBurningDebris()
    {
        EnterWorld();
        var debris = Lone("BurningDebris");
        // Picking up the extinguisher adds the upgrade and removes its only copy.
        Touch(Clones("FireExtinguisher").Single());
        Assert.True(Owns("FIRE_EXTINGUISHER"));
        Assert.Empty(Clones("FireExtinguisher"));
        Touch(debris);
        Assert.False(bot.canMove);
        // After 7 s the debris is gone and has paid 3 to 5 scrap.
        session.Run("wait 7");
        Assert.InRange(world.scrap, 3, 5);
        Assert.True(bot.canMove);
        Assert.DoesNotContain(debris, Engine.Active());
    }

    [Fact]
    public void FabricatorPausesAndSellsEachUpgradeOnce()
    {
        EnterWorld();
        session.Run("click Open Fabricator");
        Assert.False(world.gameIsRunning);
        world.scrap = 1000;
        // The five prices 20 + 35 + 150 + 350 + 200 make 755, which leaves 1000 - 755 = 245.
        foreach (var label in new[] { "Battery Upgrade (20)", "Welding Arm (35)", "Gravity Treads (150)", "Mini Nuclear Core (350)", "Time Stabilizer (200)" })
            session.Run("click " + label);
        Assert.Equal(245, world.scrap);
        // The battery upgrade raises both the maximum and the current charge from 30 to 60.
        Assert.Equal((60f, 60f), (bot.maxBatteryLife, bot.batteryLife));
        Assert.Equal(new[] { "BATTERY_UPGRADE", "WELDING_ARM", "GRAVITY_TREADS", "MINI_NUCLEAR_CORE", "TIME_STABILIZER" }, bot.activeUpgrades);
        // Four of the five priced buttons are greyed out after buying.
        Assert.Equal(4, session.Run("look").Split('\n').Count(l => l.EndsWith(")] (greyed out)")));
        // The open button now reads "Close Fabricator". Clicking it sets the text back, and the
        // report shows the change under the child Text's name.
        Assert.Contains("fabricatorBtn: Open Fabricator", session.Run("click Close Fabricator"));
        Assert.True(world.gameIsRunning);
    }

    [Fact]
    public void EachRefusalSaysWhatIsNeededAndTakesNothing()
    {
        EnterWorld();
        session.Run("click Open Fabricator");
        // 19 is one short of the battery upgrade's price of 20.
        world.scrap = 19;
        Assert.Contains("Not enough scrap to fabricate a battery upgrade.", session.Run("click Battery Upgrade (20)"));
        Assert.Equal(19, world.scrap);
        Assert.Empty(bot.activeUpgrades);
        session.Run("click Close Fabricator");
        Assert.Contains("weld my way through", Touch(Named("DoorToMess")));
        Assert.Contains("Gravity treads required", Touch(Named("DoorToControlRoom")));
        Assert.Contains("The engine room requires a code!", Touch(Named("DoorToEngineRoom")));
        // Every refused door keeps its collider.
        Assert.All(GameObject.FindGameObjectsWithTag("Door"), d => Assert.NotNull(d.GetComponent<BoxCollider2D>()));
        Assert.Contains("I need to extinguish it first", Touch(Lone("BurningDebris")));
        Assert.Contains("Nuclear device required", Touch(Named("Engine")));
        Assert.True(bot.canMove);
        // The refused debris count stays at 25, and the bot was never frozen.
        Assert.Equal(25, Clones("BurningDebris").Length);
    }

    [Fact]
    public void StabilizedRoomsAreLeftAloneByTheLoop()
    {
        EnterWorld();
        // With no stabilizer owned, the button is greyed out.
        Assert.Contains("[Place Time Stabilizer] (greyed out)", session.Run("look"));
        // Two stabilizers are owned, and one frame lets the HUD enable the button.
        bot.activeUpgrades.AddRange(new[] { "TIME_STABILIZER", "TIME_STABILIZER", "FIRE_EXTINGUISHER" });
        session.Run("wait 0.02");
        var code = world.securityCode;
        // The stabilizer lands on whole units: (-10.7, 8.6) rounds to (-11, 9).
        bot.transform.position = new Vector3(-10.7f, 8.6f, 0);
        session.Run("click Place Time Stabilizer");
        bot.transform.position = new Vector3(2, 27, 0);
        session.Run("click Place Time Stabilizer");
        // Both stabilizers have been placed, so the button is greyed out again.
        Assert.Contains("[Place Time Stabilizer] (greyed out)", session.Run("look"));
        Assert.Equal(new[] { new Vector3(-11, 9, 0), new Vector3(2, 27, 0) }, Clones("TimeStabilizer").Select(t => t.transform.position));
        bot.batteryLife = 0.01f;
        session.Run("wait 10.2");
        // With two rooms stabilized, the reset leaves 25 debris, 40 rubble and 10 crates, compared
        // with 50, 60 and 10 when no room is stabilized. The code and the extinguisher are kept.
        Assert.Equal((25, 40, 10), (Clones("BurningDebris").Length, Clones("Rubble").Length, Clones("Crate").Length));
        Assert.True(Owns("FIRE_EXTINGUISHER"));
        Assert.Equal(code, world.securityCode);
    }

    [Fact]
    public void DoorsOpenWithTheirUpgradeOrTheCurrentCode()
    {
        EnterWorld();
        bot.activeUpgrades.AddRange(new[] { "WELDING_ARM", "GRAVITY_TREADS" });
        // The entered code matches the current one, so the engine-room door counts as unlocked.
        world.securityCodeEntered = world.securityCode;
        var mess = Named("DoorToMess");
        Touch(mess);
        Assert.False(bot.canMove);
        // Welding takes 3 s. At 2.9 s the door still blocks, and at 3.0 s the bot is free.
        session.Run("wait 2.9");
        Assert.NotNull(mess.GetComponent<BoxCollider2D>());
        session.Run("wait 0.1");
        Assert.True(bot.canMove);
        foreach (var door in new[] { Named("DoorToControlRoom"), Named("DoorToEngineRoom") })
            Touch(door);
        Assert.All(GameObject.FindGameObjectsWithTag("Door"), d => Assert.Equal("door open", d.GetComponent<SpriteRenderer>().sprite.name));
        // Every opened door shows the open sprite and has lost its collider.
        Assert.All(GameObject.FindGameObjectsWithTag("Door"), d => Assert.Null(d.GetComponent<BoxCollider2D>()));
    }

    [Fact]
    public void KeypadTakesFourDigitsAndOnlyTheCurrentCodeOpens()
    {
        EnterWorld();
        var pad = Named("SecurityPad");
        var keypad = Object.FindObjectOfType<UserInterfaceController>().securityPadCanvas.gameObject;
        Touch(pad);
        Assert.True(keypad.activeInHierarchy);
        // The fifth digit is ignored, so the field keeps at most four.
        foreach (var digit in "12345")
            session.Run("click " + digit);
        Assert.Equal("1234", keypad.GetComponentInChildren<InputField>().text);
        session.Run("click Clear");
        foreach (var digit in "0000")
            session.Run("click " + digit);
        // A wrong code is still stored as entered, and the keypad closes.
        Assert.Contains("Access Code Invalid", session.Run("click Submit"));
        Assert.Equal("0000", world.securityCodeEntered);
        Assert.False(keypad.activeInHierarchy);

        // Hacking the control panel freezes the bot for 3 s and shows the current code.
        Touch(Named("ControlPanel"));
        Assert.False(bot.canMove);
        var shown = session.Run("wait 3");
        Assert.Contains("The code is now " + world.securityCode, shown);
        Assert.True(bot.canMove);
        var code = world.securityCode;
        Touch(pad);
        session.Run("click Clear");
        foreach (var digit in code)
            session.Run("click " + digit);
        Assert.Contains("Access Granted", session.Run("click Submit"));
        Assert.Equal(code, world.securityCodeEntered);

        // A second hack changes the code, so the code entered earlier no longer opens the door.
        Touch(Named("ControlPanel"));
        session.Run("wait 3");
        Assert.Contains("requires a code", Touch(Named("DoorToEngineRoom")));
    }

    [Fact]
    public void EngineWithTheCoreEndsTheGameAndTheShipFliesOff()
    {
        EnterWorld();
        bot.activeUpgrades.Add("MINI_NUCLEAR_CORE");
        // With the core, the engine stops the game, spawns one NuclearCore copy and switches to
        // GameOverScene at 3 s.
        Assert.Contains("The engines have powered up!", Touch(Named("Engine")));
        Assert.False(world.gameIsRunning);
        Assert.Single(Clones("NuclearCore"));
        session.Run("wait 2.9");
        Assert.Contains("== GameOverScene ==", session.Run("wait 0.1"));
        var ship = Object.FindObjectOfType<ShipController>().transform;
        var start = ship.position.x;
        session.Run("wait 1");
        var first = start - ship.position.x;
        session.Run("wait 1");
        // The ship moves left and speeds up: the second second covers more ground than the first.
        Assert.InRange(start - first - ship.position.x, first + 0.001f, 100f);
        Assert.Contains("== StartScreen ==", session.Run("click Exit"));
    }

    [Fact]
    public void EscapeGoesBackToTheStartScreen()
    {
        EnterWorld();
        // One frame with Escape held is enough to load StartScreen.
        Assert.Contains("== StartScreen ==", session.Run("key Escape"));
    }

    [Fact]
    public void MessageClearsAfterItsTimeAndANewerOneKeepsItsOwnTimer()
    {
        EnterWorld();
        var messages = Object.FindObjectOfType<MessageSystemManager>();
        messages.displaySystemMessage("first", 2);
        session.Run("wait 1");
        // "second" replaces "first" at 1 s. The first message's timer, ending at 2 s, must not
        // clear it; its own timer clears it at 3 s.
        messages.displaySystemMessage("second", 2);
        session.Run("wait 1.9");
        Assert.Equal("second", Message());
        session.Run("wait 0.1");
        Assert.Equal("", Message());
        // With no duration given, the message stays for 10 s.
        messages.displaySystemMessage("third");
        session.Run("wait 9.9");
        Assert.Equal("third", Message());
        session.Run("wait 0.1");
        Assert.Equal("", Message());
    }
}
