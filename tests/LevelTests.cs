/*
 * Plays farming levels end to end by building text commands for Do (click a path, touch one object
 * against another, wait some seconds, or an empty step for one frame), then checks scene objects,
 * PlayerPrefs saves and the achievement records held by PlayGamesPlatform.Instance. The helpers
 * build on each other in a fixed order. Open points persistentDataPath at the test's data folder,
 * writes saved stages and reaches a village's field panel. Field starts a level, and Hook, Work
 * and Drop attach, run and detach one tool. Level chains all three tools, the switch to the
 * harvester, the harvest and parking. Saved reads stages back using the same key format that Open
 * writes.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

// A level from start to finish, played through host/'s commands.
public class LevelTests : Play
{
    /// <summary>
    /// Path prefixes for the level selection panel, the HUD and the tractor body; T is fixed to
    /// Village1, so only village-1 tests can use it.
    /// </summary>
    const string L = "Canvas/LevelSelection/", H = "Canvas/HUD/", T = "Village1/Tractor/Body";
    /// <summary>
    /// Parallel arrays indexed by stage s: 0 is the plough with its Blade, 1 the seeder with its
    /// Drill, 2 the sprayer with its Nozzle; Work and Hook index both, so s must be 0 to 2.
    /// </summary>
    static readonly string[] Tool = { "Plough", "Seeder", "Sprayer" }, Part = { "Blade", "Drill", "Nozzle" };

    // Opens a village's field panel; saves (storeitems tags) are written before the start.
    protected void Open(int v, params (string tag, int n)[] saves)
    {
        // Set before any PlayerPrefs call, so the saves below go to the file under this test's own
        // data folder.
        Application.persistentDataPath = data;
        if (saves.Length > 0) PlayerPrefs.SetInt("first", 1);
        // Tags here are the field number followed by the village number minus one, so village 2
        // field 0 is "01", and they hold the stage reached; "klock0" set to 1 opens field k of
        // village 1.
        foreach (var s in saves) PlayerPrefs.SetInt("storeitems.txt?tag=" + s.tag, s.n);
        // With the tutorial done, the launch goes to the main menu, as LaunchTests checks.
        Launch(true);
        // Each two-second wait lets the previous screen change finish before the next click looks
        // up its target.
        Do("click Canvas/MainMenu/Play", "wait 2", $"click {L}Villages/Village{v}", "wait 2");
    }

    /// <summary>
    /// Fields 0 to 3 are crop fields and the rest are vegetable fields, so Field(6) clicks
    /// Fields/VegetableFields/Field6.
    /// </summary>
    protected static void Field(int k) => Do($"click {L}Fields/{(k < 4 ? "Crop" : "Vegetable")}Fields/Field{k}", "wait 2");

    // Picks tool s up at its zone, lowers it and runs it over the field; returns what the run printed.
    protected static string Work(int s, int v = 1, int k = 0)
    {
        // The ploughing test finds the blade's collider still off 0.8 s after Activator and on by
        // 1.2 s, hence the 1.2 s wait; the * touches the part against every child of the field.
        Hook(s, v);
        return Do($"click {H}Activator", "wait 1.2", $"touch Village{v}/Tractor/Body/{Tool[s]}/{Part[s]} Village{v}/Field{k}/*", "wait 2");
    }

    /// <summary>
    /// The tractor has to touch the tool's Zone before Attach; pressing Attach without that prints
    /// "nothing happens".
    /// </summary>
    protected static void Hook(int s, int v = 1) => Do($"touch Village{v}/Tractor/Body Village{v}/{Tool[s]}/Zone", $"click {H}Attach");
    /// <summary>
    /// DropArea is shown once the stage is done, and pressing Attach there stows the tool.
    /// </summary>
    protected static void Drop(int v = 1) => Do($"touch Village{v}/Tractor/Body DropArea", $"click {H}Attach", "wait 2");
    /// <summary>
    /// Reaping uses the harvester's Header rather than a tractor tool, so it needs the car change
    /// that Level performs first.
    /// </summary>
    protected static string Reap(int v, int k) => Do($"touch Village{v}/Harvester/Body/Header Village{v}/Field{k}/*", "wait 3");

    /// <summary>
    /// Each tool is attached, run and dropped in order, then the tractor touching CarChange hands
    /// over to the harvester; the returned text is what parking printed, which holds the completion
    /// events.
    /// </summary>
    protected static string Level(int v, int k)
    {
        Field(k);
        for (var s = 0; s < 3; s++)
        {
            Work(s, v, k);
            Drop(v);
        }
        Do($"touch Village{v}/Tractor/Body Village{v}/CarChange", "wait 2");
        Reap(v, k);
        return Do($"touch Village{v}/Harvester/Body Village{v}/Parking", "wait 1");
    }

    /// <summary>
    /// Gives -1 when the key is missing, so an untouched tag differs from a stage saved as 0.
    /// </summary>
    protected static int Saved(string tag) => PlayerPrefs.GetInt("storeitems.txt?tag=" + tag, -1);
    protected static bool Unlocked(string id) => PlayGamesPlatform.Instance.unlocked.ContainsKey(id);
    /// <summary>
    /// Ids never incremented give 0 through GetValueOrDefault.
    /// </summary>
    protected static int Steps(string id) => PlayGamesPlatform.Instance.increments.GetValueOrDefault(id);
    /// <summary>
    /// Direct children only, in transform order, so Kids(path)[0] is the first child.
    /// </summary>
    protected static GameObject[] Kids(string path) => Obj(path).transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
    /// <summary>
    /// The object the guide arrow's LookatTarget points at, used to check which tool comes next.
    /// </summary>
    protected static Transform Aim => Get<LookatTarget>("Arrow").target;
    protected static string Clock => Get<Text>(H + "TimePanel/Time").text;
    /// <summary>
    /// The cast needs a RectTransform, so only UI paths work; the tests read 2160 for a panel slid
    /// out and 0 for one in place.
    /// </summary>
    protected static float Y(string path) => ((RectTransform)Obj(path).transform).anchoredPosition.y;
    protected static LevelManager Lm => Get<LevelManager>("LevelManager");

    // Runs frame by frame until done (at most 400 s of game time); returns what was printed.
    protected static string Until(System.Func<bool> done)
    {
        var said = "";
        // The loop stops as soon as done() holds; the assert below fails the test if the cap ran
        // out first.
        for (var i = 0; i < 12000 && !done(); i++) said += Do("");
        Assert.True(done());
        return said;
    }

    [Fact]
    public void PloughingFillsTheFieldCountsEachQuadOnceAndSavesStageOneAtATenthLeft()
    {
        // Village 2 with no saves, so field 0 opens at ploughing with its tag "01" at 0.
        Open(2);
        Field(0);
        // A fresh field holds 16 plough quads, and the arrow points at the plough.
        Assert.Equal(16, Kids("Village2/Field0").Length);
        Assert.Same(Obj("Village2/Plough").transform, Aim);
        Assert.Contains("nothing happens", Do($"click {H}Attach"));
        Assert.False(Obj("Village2/Tractor/Body/Plough").activeSelf);
        Hook(0, 2);
        Assert.True(Obj("Village2/Tractor/Body/Plough").activeSelf);
        Assert.True(Obj(H + "Activator").activeSelf);
        // The blade stays off through 0.8 s and is on by 1.2 s, which is why Work waits 1.2 s.
        Do($"click {H}Activator", "wait 0.8");
        Assert.False(Get<BoxCollider>("Village2/Tractor/Body/Plough/Blade").enabled);
        Do("wait 0.4");
        Assert.True(Get<BoxCollider>("Village2/Tractor/Body/Plough/Blade").enabled);

        const string blade = "touch Village2/Tractor/Body/Plough/Blade Village2/Field0/PlowQuad(Clone)";
        // The second touch on the same quad finds no enabled collider, so each quad counts once.
        Do(blade, "wait 1");
        Assert.Contains("no enabled collider", Do(blade, "wait 1"));
        Assert.True(Kids("Village2/Field0")[0].GetComponent<MeshRenderer>().enabled);
        // One quad of 16 gives 1/16 = 0.0625, and the stage is not yet saved.
        Assert.Equal(0.0625f, Get<Slider>(H + "Progress").value, 3);
        Assert.Equal(0, Saved("01"));
        // The wildcard meets 13 more quads, 14 of 16 in all, so progress is 0.875 and the text
        // shows 87%, not 88%; stage 1 is saved with two quads still left.
        Assert.Contains("13 of 16 pairs met", Do("touch Village2/Tractor/Body/Plough/Blade Village2/Field0/*", "wait 1"));
        Assert.Equal("87%", Get<Text>(H + "Progress/Text").text);
        Assert.Equal(0.875f, Get<Slider>(H + "Progress").value, 3);
        Assert.Equal(1, Saved("01"));
        // Village 1's field 0 tag stays at 0; only this village's tag changes.
        Assert.Equal(0, Saved("00"));
        Assert.True(Obj("DropArea").activeSelf);
        Assert.Equal(1, Steps("YOUR_ACHIEVEMENT_ID_PLOWING"));

        // Dropping stows the plough, the field then holds 49 children, and the arrow moves on to
        // the seeder.
        Drop(2);
        Assert.False(Obj("Village2/Tractor/Body/Plough").activeSelf);
        Assert.Equal(49, Kids("Village2/Field0").Length);
        Assert.Same(Obj("Village2/Seeder").transform, Aim);
    }

    [Fact]
    public void SeedingRevealsEachPlantItTouchesSavesStageTwoAtATenthLeftAndGrowsTheRest()
    {
        // Field 0 of village 1 is unlocked and at stage 1, so the level opens at seeding.
        Open(1, ("0lock0", 1), ("00", 1));
        Field(0);
        var plants = Kids("Village1/Field0");
        Assert.Equal(49, plants.Length);
        // Plants are laid out hidden, and each drill touch reveals one.
        Assert.All(plants, p => Assert.False(p.GetComponent<MeshRenderer>().enabled));
        Hook(1);
        Do($"click {H}Activator", "wait 1.2", $"touch {T}/Seeder/Drill Village1/Field0/WheatUnripe(Clone)", "wait 1");
        Assert.True(plants[0].GetComponent<MeshRenderer>().enabled);
        Assert.False(plants[1].GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, Saved("00"));
        // 1 + 43 = 44 of 49 plants touched saves stage 2, and all 49 end up shown with an x scale
        // above 0.049.
        Assert.Contains("43 of 49 pairs met", Do($"touch {T}/Seeder/Drill Village1/Field0/*", "wait 1.5"));
        Assert.Equal(2, Saved("00"));
        Assert.All(plants, p => Assert.True(p.GetComponent<MeshRenderer>().enabled && p.transform.localScale.x > 0.049f));
        Assert.True(Obj("DropArea").activeSelf);
        Drop();
        Assert.False(Obj(T + "/Seeder").activeSelf);
        Assert.Same(Obj("Village1/Sprayer").transform, Aim);
        Assert.All(Kids("Village1/Field0"), p => Assert.True(p.GetComponent<MeshRenderer>().enabled));
    }

    [Fact]
    public void WateringRipensEachPlantItTouchesSavesStageThreeAndTheCarChangeHandsOverToTheHarvester()
    {
        // Field 2 is unlocked and at stage 2, so the level opens at watering.
        Open(1, ("2lock0", 1), ("20", 2));
        Field(2);
        // The nozzle ripens 48 of 49 plants; the last one is ripe by the time control passes to
        // the harvester.
        Assert.Contains("48 of 49 pairs met", Work(2, 1, 2));
        Assert.Equal(48, Kids("Village1/Field2").Count(p => p.name == "SugarcaneRipe(Clone)"));
        Assert.Equal(3, Saved("20"));
        Assert.Equal(1, Steps("ACHIEVEMENT_ID_SUGARCANE"));
        // CarChange appears only after the sprayer is dropped.
        Assert.False(Obj("Village1/CarChange").activeSelf);
        Drop();
        Assert.True(Obj("Village1/CarChange").activeSelf);
        Assert.False(Obj(T + "/Sprayer").activeSelf);
        // Touching CarChange gives control to the harvester, takes it from the tractor and points
        // the camera at the harvester.
        Do($"touch {T} Village1/CarChange", "wait 2");
        Assert.True(Get<RCC_CarControllerV3>("Village1/Harvester").canControl);
        Assert.False(Get<RCC_CarControllerV3>("Village1/Tractor").canControl);
        Assert.Same(Obj("Village1/Harvester").transform, Get<RCC_Camera>("Camera")._playerCar);
        Assert.Equal(49, Kids("Village1/Field2").Count(p => p.name == "SugarcaneRipe(Clone)"));
    }

    [Fact]
    public void HarvestingCountsEachCropOnceWithItsColourSavesStageFourAndUnlocksTheNextField()
    {
        // Field 1 at stage 3 opens at harvesting, with every corn plant ripe and collidable.
        Open(1, ("1lock0", 1), ("10", 3));
        Field(1);
        Assert.All(Kids("Village1/Field1"), p => Assert.True(p.name == "CornRipe(Clone)" && p.GetComponent<BoxCollider>().enabled));
        const string header = "touch Village1/Harvester/Body/Header Village1/Field1/CornRipe(Clone)";
        Do(header);
        // Single fails unless exactly one burst root exists after one crop; its colour is
        // Color.yellow for corn.
        var burst = Engine.Roots.Single(g => g.name == "HarvestParticles(Clone)");
        Assert.Equal(Color.yellow, burst.GetComponent<ParticleSystem>().startColor);
        Assert.Contains("no enabled collider", Do(header));
        // The next field's lock stays unset until the field is cleared; 1 + 48 crops then give
        // stage 4, unlock field 2 and show Parking.
        Assert.NotEqual(1, Saved("2lock0"));
        Assert.False(Obj("Village1/Parking").activeSelf);
        Assert.Contains("48 of 49 pairs met", Reap(1, 1));
        Assert.Equal(4, Saved("10"));
        Assert.Equal(1, Saved("2lock0"));
        Assert.True(Obj("Village1/Parking").activeSelf);
        Assert.Empty(Kids("Village1/Field1"));
    }

    [Fact]
    public void TheLastHarvestChecksTheCarrotAllCropsVillageAndHarvestTimeAchievements()
    {
        // Fields 0 to 7 of village 1 are unlocked, fields 0, 1 and 7 are saved at stage 4 and
        // fields 2, 3 and 6 at stage 3, so field 6 opens at harvesting.
        var saves = Enumerable.Range(0, 8).Select(i => (i + "lock0", 1)).Concat(new[] { ("00", 4), ("10", 4), ("20", 3), ("30", 3), ("70", 4), ("60", 3) });
        Open(1, saves.ToArray());
        Field(6);
        Reap(1, 6);
        Assert.True(Unlocked("ACHIEVEMENT_ID_CARROTS"));
        Assert.True(Unlocked("ACHIEVEMENT_ID_ALL_CROPS"));
        Assert.True(Unlocked("ACHIEVEMENT_ID_VILLAGE_1"));
        Assert.True(Unlocked("YOUR_ACHIEVEMENT_ID_HARVEST_TIME"));
        // Village 2 and the field-time achievement stay locked after this harvest.
        Assert.False(Unlocked("ACHIEVEMENT_ID_VILLAGE_2"));
        Assert.False(Unlocked("ACHIEVEMENT_ID_FIELD_TIME_UNLOCK"));
    }

    [Fact]
    public void TheFieldTimerStartedAgainRightAfterAStopCountsEachSecondOnce()
    {
        Open(1);
        Field(0);
        var a = Get<Achievements>("GameManager");
        // After 0.5 s the timer is stopped and started again at once; 2.8 s more then give a total
        // of 2, so no second is counted twice.
        Do("wait 0.5");
        a.StopTime();
        a.StartTimerOFWORK();
        Do("wait 2.8");
        Assert.Equal(2, a.getTotalTime());
    }

    [Fact]
    public void ParkingCompletesTheLevelStopsTheClockShowsThePromoAndEveryThirdCompletionTheRatePopup()
    {
        Open(1);
        // Three levels in a row on fields 0 to 2; the rate popup shows only after the third, when
        // k is 2.
        for (var k = 0; k < 3; k++)
        {
            var said = Level(1, k);
            Assert.True(Obj("Canvas/LevelComplete").activeSelf);
            Assert.Contains("Ad: interstitial shown", said);
            Assert.Contains("Event: Level success / Level Complete / done / 1", said);
            Assert.True(Get<Canvas>("PromoCanvas").enabled);
            Assert.Equal(k == 2, Obj("Canvas/RatePopup").activeSelf);
            // For 3 s after completion the timer stays put, the clock text is empty and the HUD
            // sits at y 2160.
            var left = Lm.timer;
            Do("wait 3");
            Assert.Equal(left, Lm.timer);
            Assert.Equal("", Clock);
            Assert.Equal(2160, Y("Canvas/HUD"));
            Assert.True(Unlocked("ACHIEVEMENT_ID_FIELD_TIME_UNLOCK"));
            // Next returns to the field panel for the following pass.
            Do("click Canvas/LevelComplete/Panel/Next", "wait 4");
        }
    }

    [Fact]
    public void TheClockCountsDownAsMssAndSsPulsesRedUnder30AndAtZeroEndsTheGame()
    {
        Open(1);
        // Rewarded video is unavailable, so at game over the Reward button is not interactable.
        Get<ZalrefenSdk>("ZalrefenSdk").rewardedAvailable = false;
        // Clicked with a 0.1 s wait instead of Field's 2 s, so the clock still reads 1:59 just
        // after the start; it shows m:ss down to 1:05 and only seconds from 30 down.
        Do($"click {L}Fields/CropFields/Field0", "wait 0.1");
        Assert.Equal("1:59", Clock);
        Until(() => Clock == "1:05");
        var time = Get<Text>(H + "TimePanel/Time");
        var warning = Get<AudioSource>("LevelManager");
        Assert.Equal(Color.white, time.color);
        Assert.False(warning.isPlaying);
        // At 30 the text is still white after half a second; at 29 its green channel is below 0.2,
        // it has grown past 1.4 times, and the warning sound plays.
        Until(() => Clock == "30");
        Do("wait 0.5");
        Assert.Equal(Color.white, time.color);
        Until(() => Clock == "29");
        Do("wait 0.5");
        Assert.True(time.color.g < 0.2f && time.transform.localScale.x > 1.4f);
        Assert.True(warning.isPlaying);
        Until(() => Clock == "09");
        // The output gathered up to game over includes the Level Failed event with value 0; time
        // then stops, and the timer stays at 0 with the warning silent.
        Assert.Contains("Event: Level success / Level Failed / fail / 0", Until(() => Obj("Canvas/GameOver").activeSelf));
        Assert.Equal("", Clock);
        Assert.Equal(0, Time.timeScale);
        Do("wait 2");
        Assert.Equal(0, Lm.timer);
        Assert.False(warning.isPlaying);
        Assert.Contains("not interactable", Do("click Canvas/GameOver/Reward"));
    }

    [Fact]
    public void TheRewardButtonPlaysTheVideoAddsThreeMinutesAndRestartsTheClockOrLogsAFailure()
    {
        // Rewarded video is available here, so the Reward button is interactable once time runs
        // out.
        Open(1);
        Field(0);
        Until(() => Obj("Canvas/GameOver").activeSelf);
        Assert.True(Get<Button>("Canvas/GameOver/Reward").interactable);
        var sdk = Get<ZalrefenSdk>("ZalrefenSdk");
        sdk.rewardedAvailable = false;
        // An unavailable video logs the failed event and keeps game over up; an available one logs
        // watched, hides it, restores time and adds three minutes, so 0.5 s later the clock shows
        // 2:59.
        Assert.Contains("Event: Reward Video / unity ad / failed / 0", Do("click Canvas/GameOver/Reward"));
        Assert.True(Obj("Canvas/GameOver").activeSelf);
        sdk.rewardedAvailable = true;
        Assert.Contains("Event: Reward Video / unity ad / watched / 1", Do("click Canvas/GameOver/Reward"));
        Assert.False(Obj("Canvas/GameOver").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.5");
        Assert.Equal("2:59", Clock);
        Assert.Equal(0, Y("Canvas/HUD"));
    }

    [Fact]
    public void PauseStopsTimeAndTheClockAndSlidesTheHudOutContinueBringsThemBack()
    {
        Open(1);
        Field(0);
        // While paused, the clock text stays the same over 3 s, time stops, and the HUD and
        // controls sit at y 2160 and -2160.
        Do("click Canvas/HUD/Pause", "wait 3");
        var shown = Clock;
        Do("wait 3");
        Assert.Equal(shown, Clock);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Obj("Canvas/Pause").activeSelf);
        Assert.Equal(2160, Y("Canvas/HUD"));
        Assert.Equal(-2160, Y("Canvas/Controls"));
        // The interstitial sets time running again, and closing the cross-promo while still paused
        // stops it again.
        ZalrefenSdk.Instance.ShowSequence(0);
        Assert.Equal(1, Time.timeScale);
        Do("click PromoCanvas/CrossPromo/_btn _close");
        Assert.Equal(0, Time.timeScale);
        // 1.1 s after Continue the clock has moved on, and both panels are back at y 0.
        Do("click Canvas/Pause/Continue", "wait 1.1");
        Assert.NotEqual(shown, Clock);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Obj("Canvas/Pause").activeSelf);
        Assert.Equal(0, Y("Canvas/HUD"));
        Assert.Equal(0, Y("Canvas/Controls"));
    }

    [Fact]
    public void MainMenuFromALevelResetsItAndBringsBackTheMenuWithVillageMusicAndSavedProgress()
    {
        Open(1);
        Field(0);
        Work(0);
        Drop();
        Hook(1);
        Assert.True(Obj(T + "/Seeder").activeSelf);
        // Going to the main menu from pause puts the tractor and harvester back at CarChange and
        // Parking, empties the field to its Plain texture, returns the seeder to the village, and
        // sets the camera orbiting with no player car.
        Do("click Canvas/HUD/Pause", "click Canvas/Pause/MainMenu", "wait 3");
        Assert.Equal(Obj("Village1/CarChange").transform.position, Obj("Village1/Tractor").transform.position);
        Assert.Equal(Obj("Village1/Parking").transform.position, Obj("Village1/Harvester").transform.position);
        Assert.Empty(Kids("Village1/Field0"));
        Assert.Equal("Plain", Get<MeshRenderer>("Village1/Field0").material.GetTexture("_MainTex").name);
        Assert.False(Obj(T + "/Seeder").activeSelf);
        Assert.True(Obj("Village1/Seeder").activeSelf);
        Assert.True(Get<RotateAround>("Camera").enabled);
        Assert.Null(Get<RCC_Camera>("Camera")._playerCar);
        // The menu shows Play at y 200, with Village1 music playing.
        Assert.Equal(200, Y("Canvas/MainMenu/Play"));
        Assert.Equal("Village1", Get<AudioSource>("Music").clip.name);
        Do("click Canvas/MainMenu/Play", "wait 2", $"click {L}Villages/Village1", "wait 2");
        // Ploughing saved stage 1, so the field panel shows Stage1.
        Assert.Equal("Stage1", Get<Image>(L + "Fields/CropFields/Field0/Stage").sprite.name);
    }

    [Fact]
    public void ReplayCoversAResetWithTheLoadingScreenAndStartsTheSameStageAgain()
    {
        Open(1);
        Field(0);
        Work(0);
        Drop();
        Work(1);
        // Half a second after Replay the loading screen is up and fully opaque; 3 s later it is
        // gone.
        Do("click Canvas/HUD/Pause", "click Canvas/Pause/Replay", "wait 0.5");
        Assert.True(Obj("Canvas/LoadingScreen").activeSelf);
        Assert.Equal(1, Get<Image>("Canvas/LoadingScreen").color.a);
        Do("wait 3");
        Assert.False(Obj("Canvas/LoadingScreen").activeSelf);
        // The level starts over at seeding, with 49 hidden plants and the timer back above 170 s.
        Assert.False(Obj(T + "/Seeder").activeSelf);
        Assert.Same(Obj("Village1/Seeder").transform, Aim);
        var plants = Kids("Village1/Field0");
        Assert.Equal(49, plants.Length);
        Assert.All(plants, p => Assert.False(p.GetComponent<MeshRenderer>().enabled));
        Assert.True(Lm.timer > 170);
    }

    [Fact]
    public void NextLevelOpensTheVillagesFieldPanelWithTheFinishedAndTheNewlyOpenedField()
    {
        Open(1);
        Level(1, 0);
        // After one finished level, Next shows the field panel with field 0 at Stage4, field 1 at
        // Stage0 and clickable, and field 2 still locked.
        Do("click Canvas/LevelComplete/Panel/Next", "wait 4");
        Assert.True(Obj(L + "Fields").activeSelf);
        Assert.False(Obj("Canvas/LevelComplete").activeSelf);
        const string f = L + "Fields/CropFields/Field";
        Assert.Equal("Stage4", Get<Image>(f + "0/Stage").sprite.name);
        Assert.Equal("Stage0", Get<Image>(f + "1/Stage").sprite.name);
        Assert.True(Get<Button>(f + "1").interactable);
        Assert.False(Get<Button>(f + "2").interactable);
    }

    [Fact]
    public void PlayGameIsReportedAfterTenSecondsAndInGameTimeEachMinute()
    {
        // Only a launch with no level: PLAY_GAME is reported once at 10 s and not again by 120 s,
        // while INGAME_TIME steps up at 60 s and at 120 s.
        Launch(true);
        Assert.Equal(0, Steps("ACHIEVEMENT_ID_PLAY_GAME"));
        Do("wait 10");
        Assert.Equal(1, Steps("ACHIEVEMENT_ID_PLAY_GAME"));
        Assert.Equal(0, Steps("ACHIEVEMENT_ID_INGAME_TIME"));
        Do("wait 50");
        Assert.Equal(1, Steps("ACHIEVEMENT_ID_INGAME_TIME"));
        Do("wait 60");
        Assert.Equal(2, Steps("ACHIEVEMENT_ID_INGAME_TIME"));
        Assert.Equal(1, Steps("ACHIEVEMENT_ID_PLAY_GAME"));
    }
}
