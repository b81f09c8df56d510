// The main menu, the level selection and the Google Play panel, played from the start.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test drives the game through Play's shell with click and wait commands, then checks both
/// the log text those commands return and the scene objects the commands left behind.
/// </summary>
public class MenuTests : Play
{
    /// <summary>
    /// Path prefixes: M is the main menu, G its sign-in panel, L the level selection and F its
    /// field grid. G and F are built from M and L, so moving a parent object changes both.
    /// </summary>
    const string M = "Canvas/MainMenu/", G = M + "GooglePanel/", L = "Canvas/LevelSelection/", F = L + "Fields";

    /// <summary>
    /// Panels here slide rather than toggle, so on or off screen is judged by anchored position.
    /// The cast throws for an object without a RectTransform.
    /// </summary>
    static Vector2 At(string path) => ((RectTransform)Obj(path).transform).anchoredPosition;
    /// <summary>
    /// Progress lives in PlayerPrefs under keys like "{field}lock{village}" for the unlock flag and
    /// "{field}{village}" for the stage. For example, Key("4lock0") is field 4's unlock flag in
    /// village index 0.
    /// </summary>
    static string Key(string k) => "storeitems.txt?tag=" + k;
    /// <summary>
    /// Fields 0 to 3 sit under CropFields and 4 to 7 under VegetableFields, and the index keeps
    /// counting across both groups. So Field(5) gives ".../VegetableFields/Field5".
    /// </summary>
    static string Field(int i) => F + (i < 4 ? "/CropFields" : "/VegetableFields") + "/Field" + i;
    /// <summary>
    /// The default "0" still sends a wait command, and the returned string joins the logs of both
    /// commands for Contains checks.
    /// </summary>
    static string Tap(string path, string wait = "0") => Do("click " + path, "wait " + wait);

    // A menu button: it must play the click.
    static string Press(string path, string wait = "0")
    {
        var o = Tap(path, wait);
        // Buttons outside the main menu, such as the exit dialog's, are also expected to log their
        // click under MainMenu.
        Assert.Contains("MainMenu plays Click", o);
        return o;
    }

    // Starts with the tutorial done and lets the menu's in-animation end.
    protected void ToMenu()
    {
        Launch(tutorialDone: true);
        // The three extra seconds let the in-animation finish, so positions checked afterwards are
        // the resting ones.
        Do("wait 3");
    }

    /// <summary>
    /// Village numbers in object names start at 1, while LevelManager.village and the prefs keys
    /// start at 0, so OpenVillage(2) leads to village 1.
    /// </summary>
    protected void OpenVillage(int n) => Do("click " + M + "Play", "wait 2", "click " + L + "Villages/Village" + n, "wait 2");

    // A field button's stage sprite, bar fill and number of green markers with their tick shown.
    static void Shows(int i, string stage, float fill, int greens)
    {
        var bar = Field(i) + "/Progress/Fill";
        Assert.Equal(stage, Get<Image>(Field(i) + "/Stage").sprite.name);
        Assert.Equal(fill, Get<Image>(bar).fillAmount);
        // A step counts only if its sprite is Green and its tick is fully opaque. A saved stage n
        // shows a fill of n/4 and n greens, so stage 2 gives 0.5 and 2.
        Assert.Equal(greens, Enumerable.Range(0, 4).Count(j => Get<Image>(bar + "/Step" + j).sprite.name == "Green"
            && Get<Image>(bar + "/Step" + j + "/Tick").color.a == 1));
    }

    static void Started(int field, int stage, int village, string music)
    {
        var lm = Get<LevelManager>("LevelManager");
        // Compares field, stage and village in a single tuple, so a mismatch reports all three
        // together.
        Assert.Equal((field, stage, village), (lm.curLevel, lm.process, lm.village));
        Assert.Equal(music, Get<AudioSource>("Music").clip.name);
        // The menu camera orbits only while the menus are up, and a started level must have
        // stopped it.
        Assert.False(Get<RotateAround>("Camera").enabled);
    }

    [Fact]
    public void MainMenuStandsInPlaceOrbitsAndEachButtonDoesItsPart()
    {
        ToMenu();
        // These are the resting positions; when the menu slides out, Play moves to the mirrored
        // (-300, -200).
        Assert.Equal(new Vector2(300, 200), At(M + "Play"));
        Assert.Equal(new Vector2(-160, -310), At(M + "Exit"));
        Assert.Equal(1, Get<Image>(M + "Logo").color.a);
        Assert.Equal(Vector3.one, Obj(M + "Settings").transform.localScale);
        // The camera orbits around the menu, so its position must change within one second.
        var cam = Obj("Camera").transform.position;
        Do("wait 1");
        Assert.NotEqual(cam, Obj("Camera").transform.position);

        Press(M + "Play", "3");
        Assert.Equal(new Vector2(-300, -200), At(M + "Play"));
        // Level selection slides between x -2000 (off screen) and 0.
        Assert.Equal(0, At("Canvas/LevelSelection").x);
        Assert.Equal(1, Get<Image>(L + "Villages/Village2").color.a);
        Press(L + "Back", "3");
        Assert.Equal(-2000, At("Canvas/LevelSelection").x);
        Assert.Equal(new Vector2(300, 200), At(M + "Play"));

        // Checked against the SDK's own URL strings rather than literals, so changing a URL
        // doesn't break the test.
        Assert.Contains("OpenURL: " + ZalrefenSdk.Instance.MoreFunURL(), Press(M + "MoreGames"));
        Assert.Contains("OpenURL: " + ZalrefenSdk.Instance.RateUsURL(), Press(M + "RateUs"));

        // Settings uses Tap, not Press, because no click sound is required. Each tap toggles the
        // panel between y -50 (shown) and 100 (hidden).
        Tap(M + "Settings", "1");
        Assert.Equal(-50, At(M + "GooglePanel").y);
        Tap(M + "Settings", "1");
        Assert.Equal(100, At(M + "GooglePanel").y);
        // Logout first asks for confirmation; No closes the dialog and leaves the player signed
        // in.
        Tap(G + "Logout", "1.5");
        Assert.True(Obj("Canvas/SignOut").activeSelf);
        Assert.Equal(Vector3.one, Obj("Canvas/SignOut/Box").transform.localScale);
        Tap("Canvas/SignOut/Box/No", "1.5");
        Assert.False(Obj("Canvas/SignOut").activeSelf);
        Assert.True(Social.localUser.authenticated);

        Press(M + "Exit", "2");
        // The exit dialog slides between y 0 and -1500, and No also brings the menu back to rest.
        Assert.Equal(0, At("Canvas/ExitDialog").y);
        Press("Canvas/ExitDialog/Box/No", "3");
        Assert.Equal(-1500, At("Canvas/ExitDialog").y);
        Assert.Equal(new Vector2(300, 200), At(M + "Play"));
        Press(M + "Exit", "2");
        // Quit must not be set merely by opening the dialog; only Yes sets it, after logging the
        // call and fading to opaque.
        Assert.False(Engine.Quit);
        Assert.Contains("Application.Quit", Press("Canvas/ExitDialog/Box/Yes", "1"));
        Assert.Equal(1, Get<Image>("Canvas/ExitDialog/Fade").color.a);
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void HelpLoadsTheTutorialAfterTheOutAnimation()
    {
        ToMenu();
        // Help plays the out-animation first: after 1.3 s the menu has slid out but Gameplay is
        // still loaded, and Tutorial follows one second later.
        Press(M + "Help", "1.3");
        Assert.Equal(new Vector2(-300, -200), At(M + "Play"));
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Do("wait 1");
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FirstStartOpensOnlyField0AndItsTapStartsTheLevel()
    {
        ToMenu();
        for (var v = 0; v < 2; v++)
            for (var j = 0; j < 8; j++)
            {
                // The -1 default shows each key was written on first start, not merely missing. In
                // both villages, only field 0 is unlocked and every stage is 0.
                Assert.Equal(j == 0 ? 1 : 0, PlayerPrefs.GetInt(Key(j + "lock" + v), -1));
                Assert.Equal(0, PlayerPrefs.GetInt(Key(j + "" + v), -1));
            }

        OpenVillage(1);
        // The button of the open tab is disabled; on a first start that is Crops.
        Assert.False(Get<Button>(F + "/Tabs/Crops").interactable);
        // The four visible fields stand in two columns, at x -310 and 310.
        Assert.Equal(new float[] { -310, -310, 310, 310 }, Enumerable.Range(0, 4).Select(i => At(Field(i)).x));
        Shows(0, "Stage0", 0, 0);
        for (var i = 1; i < 8; i++) Shows(i, "Locked", 0, 0);
        var o = Tap(Field(1), "1");
        // A locked field's button is not interactable: the tap starts no level and leaves the grid
        // up.
        Assert.Contains("not interactable", o);
        Assert.DoesNotContain("Screen: Level", o);
        Assert.True(Obj(F).activeSelf);

        Press(F + "/Tabs/Vegetables", "1");
        Assert.Equal(new float[] { -310, -310, 310, 310 }, Enumerable.Range(4, 4).Select(i => At(Field(i)).x));
        // Switching tabs moves fields 4 to 7 into the columns and pushes 0 to 3 out to x ±2000.
        Assert.True(Enumerable.Range(0, 4).All(i => System.Math.Abs(At(Field(i)).x) == 2000));
        Press(F + "/Tabs/Crops", "1");
        Assert.Equal(-310, At(Field(0)).x);
        Assert.Equal(2000, At(Field(7)).x);

        // Back steps out one level at a time: first from the fields to the village choice, then to
        // the main menu.
        Press(L + "Back", "1.5");
        Assert.False(Obj(F).activeSelf);
        Assert.True(Get<CanvasGroup>(L + "Villages").interactable);
        Press(L + "Back", "3");
        Assert.Equal(new Vector2(300, 200), At(M + "Play"));

        OpenVillage(1);
        Assert.Contains("Screen: Level : 1", Tap(Field(0), "2.5"));
        Started(0, 0, 0, "Gameplay1");
        Assert.False(Obj("Canvas/MainMenu").activeSelf);
        Assert.False(Obj("Canvas/LevelSelection").activeSelf);
        Assert.False(Obj(F).activeSelf);
        // Once a level starts, the menus are hidden but their CanvasGroups are left at full alpha.
        Assert.Equal(1, Get<CanvasGroup>(F).alpha);
        Assert.Equal(1, Get<CanvasGroup>(L + "Villages").alpha);
    }

    [Fact]
    public void SavedProgressIsKeptAndShownAndAFinishedFieldStartsOver()
    {
        // Village 0 gets fields 0 and 4 unlocked at stages 2 and 4; village 1 gets fields 0 and 5,
        // with field 5 at stage 3. With "first" set, the launch must keep these values.
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("first", 1);
        foreach (var k in new[] { "0lock0", "4lock0", "0lock1", "5lock1" }) PlayerPrefs.SetInt(Key(k), 1);
        PlayerPrefs.SetInt(Key("00"), 2);
        PlayerPrefs.SetInt(Key("40"), 4);
        PlayerPrefs.SetInt(Key("51"), 3);
        ToMenu();
        Assert.Equal(2, PlayerPrefs.GetInt(Key("00")));
        Assert.Equal(1, PlayerPrefs.GetInt(Key("4lock0")));

        OpenVillage(1);
        // Unlike on a first start, the disabled tab button here is Vegetables.
        Assert.False(Get<Button>(F + "/Tabs/Vegetables").interactable);
        Shows(0, "Stage2", 0.5f, 2);
        Shows(1, "Locked", 0, 0);
        Shows(4, "Stage4", 1, 4);
        Tap(Field(4), "2.5");
        // Field 4 was saved at stage 4, which fills the bar, so it starts over at process 0. Field
        // 5 below resumes at its saved stage 3.
        Started(4, 0, 0, "Gameplay1");

        // Launching again in the same data folder keeps the prefs written by the previous run.
        ToMenu();
        OpenVillage(2);
        Shows(0, "Stage0", 0, 0);
        Shows(4, "Locked", 0, 0);
        Shows(5, "Stage3", 0.75f, 3);
        Tap(Field(5), "2.5");
        Started(5, 3, 1, "Gameplay2");
    }

    [Fact]
    public void GooglePanelSignsInAndOutAndRecordsTheExamples()
    {
        ToMenu();
        // The player is signed in at launch, so only Logout is offered.
        Assert.True(Social.localUser.authenticated);
        Assert.False(Obj(G + "Login").activeSelf);
        Assert.True(Obj(G + "Logout").activeSelf);

        Tap(M + "Settings", "1");
        Tap(G + "Logout", "1.5");
        // Yes signs the player out and swaps Logout for Login; Login then signs in again at once.
        Assert.Contains("Signing out.", Tap("Canvas/SignOut/Box/Yes", "1.5"));
        Assert.False(Social.localUser.authenticated);
        Assert.True(Obj(G + "Login").activeSelf);
        Assert.False(Obj(G + "Logout").activeSelf);
        Assert.False(Obj("Canvas/SignOut").activeSelf);
        Assert.Contains("Welcome Player", Tap(G + "Login"));
        Assert.True(Social.localUser.authenticated);
        Assert.False(Obj(G + "Login").activeSelf);
        Assert.True(Obj(G + "Logout").activeSelf);

        // The three example buttons record on PlayGamesPlatform: a 100% unlock, one increment and
        // a score of 12345. Achievements and Leaderboard log these back.
        Do("click " + G + "Unlock", "click " + G + "Increment", "click " + G + "PostScore");
        var p = PlayGamesPlatform.Instance;
        Assert.Equal(100, p.unlocked["YOUR_ACHIEVEMENT_ID"]);
        Assert.Equal(1, p.increments["YOUR_INCREMENTAL_ACHIEVEMENT_ID"]);
        Assert.Equal(12345, p.scores["YOUR_LEADERBOARD_ID"]);
        var o = Tap(G + "Achievements");
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID: 100%", o);
        Assert.Contains("Achievement YOUR_INCREMENTAL_ACHIEVEMENT_ID: 1 steps", o);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 12345", Tap(G + "Leaderboard"));
    }
}
