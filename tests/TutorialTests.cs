// The tutorial, the cross promo, store items, SwitchPanels, ZalrefenAutoType and LevelManager.Allfields.
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers the tutorial scene and several components that are checked on their own, again through
/// Play's shell.
/// </summary>
public class TutorialTests : Play
{
    /// <summary>
    /// T is the tutorial canvas, H the in-level HUD, and B the tractor body, which moves first in
    /// every touch command. P is the promo panel.
    /// </summary>
    const string T = "Canvas/Tutorial/", H = "Canvas/HUD/", B = "Village1/Tractor/Body", P = "PromoCanvas/CrossPromo";
    /// <summary>
    /// The arrays are parallel: stage k uses machine Tools[k] and touches the field with its part
    /// Works[k].
    /// </summary>
    static readonly string[] Tools = { "Plough", "Seeder", "Sprayer" }, Works = { "Plough/Blade", "Seeder/Drill", "Sprayer/Nozzle" };

    /// <summary>
    /// GameText carries the in-level guide, while MenuText and VillageText carry the menu prompts.
    /// </summary>
    static string Says(string text = "GameText") => Get<Text>(T + text).text;
    static string Scene => SceneManager.GetActiveScene().name;

    // From a scene's menu to field 0 of village 1.
    static string ToField(string w = "4") => Do("wait " + w, "click Canvas/MainMenu/Play", "wait " + w,
        "click Canvas/LevelSelection/Villages/Village1", "wait " + w, "click Canvas/LevelSelection/Fields/CropFields/Field0", "wait 3");

    // One tutorial stage from the pick-up zone to its completion message.
    static void Stage(int k)
    {
        Do("touch " + B + " Village1/PickUpZone", "wait 2");
        Assert.Equal("Hook up the pointed machine from behind", Says());
        // The Activator stays hidden until the tractor reaches the work zone.
        Assert.False(Obj(H + "Activator").activeSelf);
        Do("touch " + B + " Village1/" + Tools[k] + "/Zone", "click " + H + "Attach", "wait 2");
        // Only the first stage sends the player to the pointer after hitching.
        if (k == 0) Assert.Equal("Follow Yellow Pointer", Says());
        Do("touch " + B + " Village1/WorkZone", "wait 2");
        Assert.Equal("Now tap on the pointed Activator", Says());
        Do("click " + H + "Activator", "wait 2");
        Assert.Equal(new[] { "Red bar is showing plowing progress!", "Red bar is showing seeding progress!", "Red bar is showing progress of watering!" }[k], Says());
        // The trailing * reaches every child of field 0, so the machine part passes over the whole
        // field.
        Do("touch " + B + "/" + Works[k] + " Village1/Field0/*", "wait 3");
        Assert.Equal(new[] { "Plowing Completed. Now drop the machine in high lighted area!",
            "Seeding completed. Now drop this machine and pick watering machine!", "field is ready. Let's Harvest!" }[k], Says());
        // Attach is pressed again at the drop area to unhitch the machine.
        Do("touch " + B + " DropArea", "click " + H + "Attach", "wait 2");
    }

    [Fact]
    public void TutorialGuidesEachStageSavesTheFlagExitsToGameplayAndReplaysFromHelp()
    {
        Launch(tutorialDone: false);
        Assert.Equal("Welcome to Plow Farming 2017", Says("MenuText"));
        Do("wait 4");
        // After four seconds the welcome text gives way to "Lets play!", and an arrow points at
        // Play.
        Assert.Equal("Lets play!", Says("MenuText"));
        Assert.True(Obj(T + "PlayArrow").activeSelf);
        ToField();
        Assert.Equal("Follow Yellow Pointer", Says());
        Assert.True(Obj("Village1/PickUpZone").activeSelf);
        for (var k = 0; k < 3; k++) Stage(k);
        Do("touch " + B + " Village1/CarChange", "wait 2", "touch Village1/Harvester/Body/Header Village1/Field0/*", "wait 1.5");
        Assert.Equal("Harvesting Completed!", Says());
        Do("wait 2");
        Assert.Equal("Now park the Harvester!", Says());
        // The flag and the tutorial achievement are already saved once harvesting completes,
        // before parking.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
        Assert.Equal(100, PlayGamesPlatform.Instance.unlocked["YOUR_TUTORIAL_ACHIEVEMENT_ID"]);

        Do("touch Village1/Harvester/Body Village1/Parking", "wait 3", "click Canvas/LevelComplete/Panel/MainMenu", "wait 3", "click Canvas/MainMenu/Help", "wait 5");
        Assert.Equal("Tutorial", Scene);
        Assert.True(Obj(T + "Exit").activeSelf);
        // The loading screen is fetched before Exit so its state can be checked after the switch.
        var loading = Obj("Canvas/LoadingScreen");
        Do("click " + T + "Exit", "wait 1");
        Assert.True(loading.activeSelf);
        Assert.Equal("Gameplay", Scene);

        // Played again from Help, the guide starts over at ploughing.
        Do("wait 3", "click Canvas/MainMenu/Help", "wait 5");
        // Even with the flag saved, the guide starts over at ploughing.
        ToField();
        Stage(0);
    }

    [Fact]
    public void TutorialBackAndTabsSayWhatTheirHandlersSay()
    {
        Launch(tutorialDone: false);
        // Going back from level selection restores the menu prompt and its Play arrow.
        Do("wait 4", "click Canvas/MainMenu/Play", "wait 4", "click Canvas/LevelSelection/Back", "wait 4");
        Assert.Equal("Lets play!", Says("MenuText"));
        Assert.True(Obj(T + "PlayArrow").activeSelf);
        Do("click Canvas/MainMenu/Play", "wait 4", "click Canvas/LevelSelection/Villages/Village1", "wait 4", "click Canvas/LevelSelection/Fields/Tabs/Vegetables", "wait 3");
        Assert.Equal("Select Crops!", Says("VillageText"));
        // On the Vegetables tab the field arrow is hidden; it returns on Crops and goes away again
        // on Back.
        Assert.False(Obj(T + "FieldArrow").activeSelf);
        Do("click Canvas/LevelSelection/Fields/Tabs/Crops", "wait 3");
        Assert.Equal("Select Wheat!", Says("VillageText"));
        Assert.True(Obj(T + "FieldArrow").activeSelf);
        Do("click Canvas/LevelSelection/Back", "wait 4");
        Assert.Equal("Choose a village!", Says("VillageText"));
        Assert.False(Obj(T + "FieldArrow").activeSelf);
    }

    [Fact]
    public void TutorialClockWarningKeepsTheClockFromRunningOut()
    {
        Launch(tutorialDone: false);
        ToField();
        // After 130 s the warning is shown and the timer is held between 1 and 3, so Game Over
        // never appears.
        Do("wait 130");
        Assert.StartsWith("Watchout", Says());
        Assert.InRange(Get<LevelManager>("LevelManager").timer, 1, 3);
        Assert.False(Obj("Canvas/GameOver").activeSelf);
    }

    static void Shown(bool on)
    {
        // The canvas, the group's alpha and the close button change together, whether shown or
        // hidden.
        Assert.Equal(on, Get<Canvas>("PromoCanvas").enabled);
        Assert.Equal(on ? 1 : 0, Get<CanvasGroup>(P).alpha);
        Assert.Equal(on, Obj(P + "/_btn _close").activeSelf);
    }

    [Fact]
    public void CrossPromoShowsOnTopAfterALevelOpensItsGameAndReadsTheFeedAgainOnClose()
    {
        Launch(tutorialDone: true);
        Shown(false);
        ToField("2");
        // The level is played without tutorial prompts, so the Activator is clicked right after
        // attaching.
        for (var k = 0; k < 3; k++)
            Do("touch " + B + " Village1/" + Tools[k] + "/Zone", "click " + H + "Attach", "click " + H + "Activator", "wait 1.2",
                "touch " + B + "/" + Works[k] + " Village1/Field0/*", "wait 3", "touch " + B + " DropArea", "click " + H + "Attach", "wait 2");
        Do("touch " + B + " Village1/CarChange", "touch Village1/Harvester/Body/Header Village1/Field0/*", "wait 3", "touch Village1/Harvester/Body Village1/Parking", "wait 1");
        Assert.True(Obj("Canvas/LevelComplete").activeSelf);
        Shown(true);
        // The promo canvas must sort above the game canvas.
        Assert.True(Get<Canvas>("PromoCanvas").sortingOrder > Get<Canvas>("Canvas").sortingOrder);
        Assert.Equal("blank.png", Get<RawImage>(P + "/PromoImage").texture.name);

        var log = Do("click " + P + "/_btn _close", "wait 1");
        // Closing the promo reloads the feed.
        Assert.Contains("Loaded zalrefen interstitial XML", log);
        Shown(false);

        // ShowSequence(0) shows the promo again without finishing another level.
        ZalrefenSdk.Instance.ShowSequence(0);
        Shown(true);
        log = Do("click " + P + "/PromoImage", "wait 1");
        // Which game the image opens varies, so one of three pages is matched.
        Assert.Matches("OpenURL: https://store.example.com/apps/(orchard-rush|barn-builder|hay-hauler)", log);
        Assert.Contains("Loaded zalrefen interstitial XML", log);
        Shown(false);
    }

    [Fact]
    public void CrossPromoWithAnUnreadableFeedLogsTheErrorAndStaysUnshown()
    {
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("tutorial", 1);
        Shell.Start(data);
        // Each scene build is hooked so that Gameplay's feed path points to a file that doesn't
        // exist. Loading then logs an error, and the promo stays hidden even when ShowSequence
        // asks for it.
        SceneManager.Builder = n =>
        {
            Scenes.Build(n);
            if (n == "Gameplay") Get<CrossPromo>(P).crossPromoXMLUrlWeb = Path.Combine(data, "missing.xml");
        };
        Assert.Contains("ERROR: ", Do("wait 6"));
        ZalrefenSdk.Instance.ShowSequence(0);
        Do("wait 1");
        Shown(false);
    }

    [Fact]
    public void StoreItemKeepsItsSavedValueOverRestartsAndExportsTheSheet()
    {
        const string key = "storeitems.txt?tag=Seeds";
        Launch(tutorialDone: true);
        // A fresh launch saves 10 Seeds under the same key format that the field progress uses.
        Assert.Equal(10, PlayerPrefs.GetInt(key));
        Get<Storeitems>("GameManager").Save("Seeds", 3);
        // A relaunch in the same data folder must keep the 3 saved just before.
        Launch(tutorialDone: true);
        Assert.Equal(3, Get<Storeitems>("GameManager").Load("Seeds"));

        Get<Storeitems>("GameManager").Export();
        var rows = File.ReadAllLines(Path.Combine(data, "mySheet.csv"));
        // Export writes eight rows of ten "someData" columns each.
        Assert.Equal(8, rows.Length);
        Assert.All(rows, r => Assert.Equal(Enumerable.Repeat("someData", 10), r.Split(',')));
    }

    [Fact]
    public void SwitchPanelsShowsMenuWhenOnAndPanelWhenOff()
    {
        var g = new GameObject("Switch", typeof(RectTransform), typeof(Toggle));
        var s = g.AddComponent<SwitchPanels>();
        s.Menu = new GameObject("Menu");
        s.Panel = new GameObject("Panel");
        foreach (var on in new[] { true, false })
        {
            Do("click Switch");
            // The toggle starts off, so the first click turns it on and shows Menu; the second
            // shows Panel.
            Assert.Equal((on, !on), (s.Menu.activeSelf, s.Panel.activeSelf));
        }
    }

    [Fact]
    public void AutoTypeTypesOneLetterEveryLetterPause()
    {
        var g = new GameObject("Typer", typeof(RectTransform), typeof(Text), typeof(ZalrefenAutoType));
        var text = g.GetComponent<Text>();
        text.text = "old";
        var type = g.GetComponent<ZalrefenAutoType>();
        type.letterPause = 0.5f;
        type.typeText(text, "Farm");
        // typeText replaces the old text at once with the first letter. With a 0.5 s pause the
        // text is still "F" at 0.4 s and "Fa" at 0.7 s.
        Assert.Equal("F", text.text);
        Do("wait 0.4");
        Assert.Equal("F", text.text);
        Do("wait 0.3");
        Assert.Equal("Fa", text.text);
        Do("wait 2");
        Assert.Equal("Farm", text.text);
    }

    [Fact]
    public void AllfieldsPloughsAndRipensEveryFieldOfTheCurrentVillage()
    {
        Launch(tutorialDone: true);
        Do("click Canvas/MainMenu/Play", "wait 2", "click Canvas/LevelSelection/Villages/Village2", "wait 2", "click Canvas/LevelSelection/Fields/CropFields/Field0", "wait 2");
        Get<LevelManager>("LevelManager").Allfields();
        Do("wait 1");
        for (var k = 0; k < 8; k++)
        {
            var f = Obj("Village2/Field" + k);
            Assert.Equal("Plowed", f.GetComponent<Renderer>().material.GetTexture("_MainTex").name);
            // The name filter keeps ripe crops and skips unripe ones, whose names also end in
            // "Ripe(Clone)".
            var ripe = f.transform.Cast<Transform>().Where(c => c.name.EndsWith("Ripe(Clone)") && !c.name.EndsWith("Unripe(Clone)")).ToList();
            // Each of village 2's eight fields must hold 49 ripe crops, shown, collidable and at
            // the field's final size.
            Assert.Equal(49, ripe.Count);
            Assert.All(ripe, c => Assert.True(c.GetComponent<MeshRenderer>().enabled && c.GetComponent<BoxCollider>().enabled && c.localScale == f.GetComponent<Harvesting>().finalsize));
        }
        // Fields in other villages stay untouched.
        Assert.Empty(Obj("Village1/Field1").transform.Cast<Transform>());
    }
}
