// Builds the game's scenes in code, in place of Unity's scene files: the objects the scripts read, at the
// child indices they read, with references filled and buttons wired as the inspector would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    /// <summary>
    /// Index i names the crop of field i in each village and the icon of field button i. Index 0,
    /// Wheat, is the field button the tutorial listens to.
    /// </summary>
    static readonly string[] Crops = { "Wheat", "Corn", "Sugarcane", "Sunflower", "Cabbage", "Tomato", "Carrot", "Pumpkin" };
    /// <summary>
    /// These arrays run in parallel with Jobs, indexed by k from 0 to 2. They give the tool name,
    /// its work zone name, the tag of its parked zone and the component on the work zone.
    /// </summary>
    static readonly string[] Tools = { "Plough", "Seeder", "Sprayer" }, Works = { "Blade", "Drill", "Nozzle" }, Tags = { "Plow", "Seeder", "Water" };
    static readonly Type[] Jobs = { typeof(Plower), typeof(Seeder), typeof(Water) };

    public static void Build(string name)
    {
        if (name == "LoadingScene") Splash();
        else if (name == "MainMenu") Menu();
        else if (name == "Gameplay" || name == "Tutorial") Game(name == "Tutorial");
        else Debug.Log("No scene named " + name);
    }

    static GameObject Go(string n, GameObject p, params Type[] t)
    {
        var g = new GameObject(n, t);
        // Passing false to SetParent keeps the local values, so positions set afterwards are
        // relative to the parent. A null parent leaves the object at the root.
        if (p) g.transform.SetParent(p.transform, false);
        return g;
    }

    static GameObject At(string n, GameObject p, float x, float y, float z, params Type[] t)
    {
        var g = Go(n, p, t);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Ui(string n, GameObject p, float x, float y, params Type[] t)
    {
        // RectTransform is put first in the component list so the transform is a RectTransform and
        // the cast holds. Any Image gets a sprite named after the object.
        var g = Go(n, p, t.Prepend(typeof(RectTransform)).ToArray());
        ((RectTransform)g.transform).anchoredPosition = new Vector2(x, y);
        if (g.GetComponent<Image>()) g.GetComponent<Image>().sprite = Spr(n);
        return g;
    }

    static GameObject Off(GameObject g)
    {
        // Returning the object lets a deactivation sit inside an assignment, as in the many
        // Off(...) calls below.
        g.SetActive(false);
        return g;
    }

    static Button Btn(string n, GameObject p, float x, float y, params UnityAction[] a)
    {
        var b = Ui(n, p, x, y, typeof(Image), typeof(Button)).GetComponent<Button>();
        // Listeners are added in the order given, and Invoke calls them in that order. Example:
        // the rate popup's RateUs runs mm.RateUs, then hides the popup.
        foreach (var f in a) b.onClick.AddListener(f);
        return b;
    }

    static Text Txt(string n, GameObject p, float x, float y, string s = "")
    {
        var t = Ui(n, p, x, y, typeof(Text)).GetComponent<Text>();
        t.text = s;
        return t;
    }

    static Image Img(string n, GameObject p, float x, float y, float alpha = 1)
    {
        var i = Ui(n, p, x, y, typeof(Image)).GetComponent<Image>();
        // An alpha of 0 leaves the image present but invisible, as used for the logo, fade and
        // tick images.
        i.color = new Color(1, 1, 1, alpha);
        return i;
    }

    static GameObject Zone(string n, GameObject p, float x, float z, bool on, params Type[] t)
    {
        // A zone is a trigger box collider. When on is false the collider is disabled, and the
        // shell's touch and leave then refuse that object.
        var g = At(n, p, x, 0, z, t.Prepend(typeof(BoxCollider)).ToArray());
        var c = g.GetComponent<BoxCollider>();
        c.isTrigger = true;
        c.enabled = on;
        return g;
    }

    static GameObject Prefab(string n, params Type[] t)
    {
        // Prefabs are made without a parent and handed to Engine.Prefab instead of being left as
        // scene objects.
        var g = Go(n, null, t);
        Engine.Prefab(g);
        return g;
    }

    static Sprite Spr(string n) => new Sprite { name = n };
    static Texture2D Tex(string n) => new Texture2D(1, 1) { name = n };
    static AudioClip Clip(string n) => new AudioClip { name = n };
    static Material Mat(string n) => new Material { name = n };
    /// <summary>
    /// Gives two clips named with the suffixes 1 and 2, such as Gameplay1 and Gameplay2.
    /// </summary>
    static AudioClip[] Clips(string n) => new[] { Clip(n + "1"), Clip(n + "2") };
    static Vector3 V(float s) => new Vector3(s, s, s);

    static void Splash()
    {
        Go("LoadingScene", null, typeof(LoadingScene));
        Img("Splash", Go("Canvas", null, typeof(Canvas)), 0, 0);
    }

    static void Menu()
    {
        var l = Ui("Loading", Go("Canvas", null, typeof(Canvas)), 0, 0, typeof(Image), typeof(Loading)).GetComponent<Loading>();
        // The Loading component starts active with an empty bar at fill 0.
        l.start = true;
        l.load = Img("Bar", l.gameObject, 0, -400);
        l.load.fillAmount = 0;
    }

    static void Game(bool tut)
    {
        var sdk = Go("ZalrefenSdk", null, typeof(ZalrefenSdk)).GetComponent<ZalrefenSdk>();
        var gmo = Go("GameManager", null, typeof(AudioSource), typeof(Storeitems), typeof(GameManager), typeof(Achievements), typeof(ZalrefenGS));
        var gm = gmo.GetComponent<GameManager>();
        var file = gmo.GetComponent<Storeitems>();
        var gs = gmo.GetComponent<ZalrefenGS>();
        var ach = gmo.GetComponent<Achievements>();
        var lm = Go("LevelManager", null, typeof(LevelManager), typeof(AudioSource)).GetComponent<LevelManager>();
        var music = Go("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();
        var cam = At("Camera", null, 60, 40, -60, typeof(Camera), typeof(RotateAround), typeof(RCC_Camera));
        var arrow = Off(At("Arrow", null, 0, 8, 0, typeof(LookatTarget)));
        var green = Off(Go("GreenArrow", null));
        // The drop area's collider is enabled, but the whole object starts inactive.
        var drop = Off(Zone("DropArea", null, 32, -10, true, typeof(DropArea))).GetComponent<DropArea>();
        // tu is null unless building the Tutorial scene; later tutorial blocks check it before
        // use.
        var tu = tut ? Go("Tutorial", null, typeof(RectTransform), typeof(Tutorial)).GetComponent<Tutorial>() : null;
        file.name = "Seeds";
        file.quantity = 10;
        cam.transform.localEulerAngles = new Vector3(30, 0, 0);
        // The driving camera script starts disabled. RotateAround orbits the camera about (60, 0,
        // 100).
        cam.GetComponent<RCC_Camera>().enabled = false;
        cam.GetComponent<RotateAround>().point = new Vector3(60, 0, 100);
        lm.GreenArrow = green;
        lm.gamemanager = gm;
        lm.Arrow = arrow.GetComponent<LookatTarget>();
        lm.gs = gs;
        // Two level slots, one per village, filled inside the village loop below.
        lm.level = new LevelManager.levels[2];
        gmo.GetComponent<AudioSource>().clip = Clip("StageDone");
        lm.GetComponent<AudioSource>().clip = Clip("TimeWarning");
        ach.file = file;
        ach.gs = gs;
        ach.levelmanager = lm;

        var plowed = Tex("Plowed");
        var plain = Tex("Plain");
        var quad = Prefab("PlowQuad", typeof(BoxCollider), typeof(MeshRenderer));
        // The plough quad prefab has its renderer turned off from the start.
        quad.GetComponent<MeshRenderer>().enabled = false;
        quad.GetComponent<MeshRenderer>().material = Mat("PlowQuad");
        var parts = Prefab("HarvestParticles", typeof(ParticleSystem));
        // Each crop gets its own unripe and ripe prefabs, a quantity of 49 and a growing time of
        // 1.
        var crops = Crops.Select(c => new Harvesting.Crop
        {
            Name = c, quantity = 49, seed = Spr(c + "Seed"), TimeToGrow = 1,
            unripe = Prefab(c + "Unripe", typeof(BoxCollider), typeof(MeshRenderer)),
            ripe = Prefab(c + "Ripe", typeof(BoxCollider), typeof(MeshRenderer))
        }).ToArray();

        var canvas = Go("Canvas", null, typeof(Canvas));
        // One object carries both the main menu and the level selection, so both read the same
        // AudioSource and CanvasGroup.
        var mmo = Go("MainMenu", canvas, typeof(CanvasGroup), typeof(AudioSource), typeof(MainMenu), typeof(LevelSelection));
        var mm = mmo.GetComponent<MainMenu>();
        var ls = mmo.GetComponent<LevelSelection>();
        mm.main = mmo;
        mm.level = ls;
        mm.source = mmo.GetComponent<AudioSource>();
        mm.click = Clip("Click");
        mm.logo = Img("Logo", mmo, 0, 350, 0).gameObject;
        var play = Btn("Play", mmo, -300, -200, mm.PlayBTN);
        mm.playbtn = play.gameObject;
        mm.helpbtn = Btn("Help", mmo, 160, 260, mm.Help).gameObject;
        mm.moregamesbtn = Btn("MoreGames", mmo, 160, 90, mm.MoreGames).gameObject;
        mm.rateusbtn = Btn("RateUs", mmo, 160, -70, mm.RateUs).gameObject;
        mm.exitbtn = Btn("Exit", mmo, 160, -235, mm.Exit).gameObject;
        mm.settings = Btn("Settings", mmo, 880, 460, mm.Settings).gameObject;
        // The settings button is scaled to zero, so it has no size until something scales it up.
        mm.settings.transform.localScale = Vector3.zero;
        var gp = mm.GooglePanel = Ui("GooglePanel", mmo, 500, 100);
        gs.btnLogin = Btn("Login", gp, -300, 0, gs.Login).gameObject;
        // Logout starts inactive, at the same spot as Login.
        gs.btnLogout = Off(Btn("Logout", gp, -300, 0, mm.SignOutShowPanel).gameObject);
        Btn("Achievements", gp, -200, 0, gs.btnShowACH);
        Btn("Leaderboard", gp, -100, 0, gs.btnShowLB);
        Btn("Unlock", gp, 0, 0, gs.btnUnlockACH);
        Btn("Increment", gp, 100, 0, gs.btnIncrementACH);
        Btn("PostScore", gp, 200, 0, gs.btnPostLB);

        // The level selection panel starts at x -2000, to the left of the 1920-wide layout.
        var lsp = mm.levelselection = Ui("LevelSelection", canvas, -2000, 0);
        mm.levelLogo = Img("LevelLogo", lsp, 0, 120).gameObject;
        ls.back = Btn("Back", lsp, -860, -120);
        mm.levelback = ls.back.gameObject;
        var vs = ls.vilageselection = Ui("Villages", lsp, 0, 0, typeof(CanvasGroup));
        ls.village1 = Btn("Village1", vs, -400, 0, ls.Village1);
        ls.village2 = Btn("Village2", vs, 400, 0, ls.Village2);
        mm.village1 = ls.village1.gameObject;
        mm.village2 = ls.village2.gameObject;
        // Both village buttons are fully transparent but stay clickable.
        ls.village1.GetComponent<Image>().color = ls.village2.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        // The field panel starts inactive, holding the two tab buttons and the crop and vegetable
        // groups.
        var fs = ls.fieldselection = Off(Ui("Fields", lsp, 0, 0, typeof(CanvasGroup)));
        var tabs = Ui("Tabs", fs, 0, 0);
        ls.crop = Btn("Crops", tabs, -200, 400, ls.CropSelection);
        ls.vegetable = Btn("Vegetables", tabs, 200, 400, ls.VegetableSelection);
        ls.cropselection = Ui("CropFields", fs, 0, 0);
        ls.vegetableselection = Ui("VegetableFields", fs, 0, 0);
        // cropselection and vegetableselection must be set before this line, because FieldButton
        // parents each button under one of them.
        ls.fields = Enumerable.Range(0, 8).Select(i => FieldButton(ls, i)).ToArray();
        ls.main = mm;
        ls.file = file;
        ls.levelmanager = lm;
        ls.green = Spr("Green");
        ls.white = Spr("White");
        // process and amount run in parallel with six entries each, from Locked at 0 up to Stage4
        // at 1.
        ls.process = new[] { "Locked", "Stage0", "Stage1", "Stage2", "Stage3", "Stage4" }.Select(Spr).ToArray();
        ls.amount = new[] { 0, 0, 0.25f, 0.5f, 0.75f, 1 };
        ls.activecolor = Color.white;
        ls.deactivecolor = new Color(0.5f, 0.5f, 0.5f, 1);
        ls.source = music;
        ls.gameplay = Clips("Gameplay");
        ls.mainmenu = Clips("Village");
        ls.tutorial = tut;
        // Filled per village in the loop with each tractor body's AttachedDttached.
        ls.tractor = new AttachedDttached[2];

        // The HUD sits at y 1080, above the screen, and Controls at y -1080, below it.
        var hud = gm.Gameplay = Ui("HUD", canvas, 0, 1080);
        var attach = Btn("Attach", hud, -110, 0, lm.Attached);
        attach.interactable = false;
        // The activator toggle starts inactive. Its listener calls lm.Activator on every change,
        // on or off.
        var act = gm.Acitvator = Off(Ui("Activator", hud, -110, -200, typeof(Image), typeof(Toggle)));
        var tog = act.GetComponent<Toggle>();
        tog.onValueChanged.AddListener(on => lm.Activator());
        var handle = Img("Handle", act, 0, 100).gameObject;
        var prog = gm.progress = Ui("Progress", hud, 0, 70, typeof(Slider)).GetComponent<Slider>();
        gm.progresstext = Txt("Text", prog.gameObject, 0, 0, "0%");
        lm.time = Txt("Time", Ui("TimePanel", hud, -140, 70, typeof(Image)), 0, 0);
        var pauseBtn = Btn("Pause", hud, 880, -60, gm.Pausebtn);
        ls.attach = attach;
        gm.Attach = attach.gameObject;
        var ctl = gm.Controls = Ui("Controls", canvas, 0, -1080);
        // Four touch controls, all placed at the centre of the Controls panel.
        foreach (var n in new[] { "Gas", "Brake", "Left", "Right" }) Ui(n, ctl, 0, 0, typeof(Image), typeof(RCC_UIController));

        var pause = gm.pause = Off(Ui("Pause", canvas, 0, 0, typeof(Image)));
        Btn("Continue", pause, 0, 150, gm.Continue);
        Btn("MainMenu", pause, 0, 0, gm.MainMenu);
        Btn("Replay", pause, 0, -150, gm.Replay);
        var lc = gm.levelcomplete = Off(Ui("LevelComplete", canvas, 0, 0, typeof(Image)));
        var lcp = Ui("Panel", lc, 0, 0);
        Txt("Title", lcp, 0, 300, "Level Complete");
        Btn("MainMenu", lcp, -343, -200, gm.MainMenu);
        Btn("Replay", lcp, 343, -200, gm.Replay);
        Btn("Next", lcp, 0, -200, gm.Nextlevel);
        var go = gm.gameover = Off(Ui("GameOver", canvas, 0, 0, typeof(Image)));
        Txt("Title", go, 0, 300, "Time Up");
        Btn("MainMenu", go, -343, -200, gm.MainMenu);
        Btn("Replay", go, 343, -200, gm.Replay);
        lm.btnRewardedAd = Btn("Reward", go, 0, -200, lm.btnShowReward);
        var rate = gm.btnRatePop = Off(Ui("RatePopup", canvas, 0, 0, typeof(Image)));
        // Rating from the popup runs mm.RateUs first, then closes the popup.
        Btn("RateUs", rate, 0, 0, mm.RateUs, () => rate.SetActive(false));
        Btn("Close", rate, 300, 200, () => rate.SetActive(false));
        var help = mm.helpscreen = Ui("Help", canvas, 0, 1500, typeof(Image), typeof(CanvasGroup));
        help.GetComponent<CanvasGroup>().alpha = 0;
        Btn("Back", help, -860, -480, mm.helpBack);
        var ex = mm.exitscreen = Ui("ExitDialog", canvas, 0, -1500, typeof(CanvasGroup));
        var exb = Ui("Box", ex, 0, 0, typeof(Image));
        Img("Fade", ex, 0, 0, 0);
        Btn("Yes", exb, -150, -100, mm.Yes);
        Btn("No", exb, 150, -100, mm.No);
        var so = mm.signout = Off(Ui("SignOut", canvas, 0, 0, typeof(CanvasGroup)));
        so.GetComponent<CanvasGroup>().alpha = 0;
        var sob = Ui("Box", so, 0, 0, typeof(Image));
        sob.transform.localScale = Vector3.zero;
        Btn("Yes", sob, -150, -100, gs.Logout, mm.SignOutNo);
        Btn("No", sob, 150, -100, mm.SignOutNo);
        // One loading screen is shared by the main menu and the game manager. Its Loading
        // component is also used by the tutorial exit button.
        var lo = mm.loadingscreen = gm.loading = Off(Ui("LoadingScreen", canvas, 0, 0, typeof(Image), typeof(Loading)));
        lo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        var load = mm.load = lo.GetComponent<Loading>();
        load.load = gm.loadingbar = Img("Bar", lo, 0, -400);
        var nc = gs.Noconnection = Ui("NoConnection", canvas, 0, -450, typeof(CanvasGroup));
        nc.GetComponent<CanvasGroup>().alpha = 0;
        gs.txtStatus = Txt("Status", nc, 0, 0, "Ready.");

        var pc = Go("PromoCanvas", null, typeof(Canvas));
        var cpo = Ui("CrossPromo", pc, 0, 0, typeof(CanvasGroup), typeof(CrossPromo));
        var cp = cpo.GetComponent<CrossPromo>();
        // All three promo URLs point to feed.xml beside the running program, as a file URI.
        cp.crossPromoXMLUrlIOS = cp.crossPromoXMLUrlWeb = cp.crossPromoXMLUrlAndroid = new Uri(Path.Combine(AppContext.BaseDirectory, "feed.xml")).AbsoluteUri;
        Ui("PromoImage", cpo, 0, 0, typeof(RawImage), typeof(Button)).GetComponent<Button>().onClick.AddListener(cp.goPromoGame);
        Txt("PromoText", cpo, 0, -300);
        cp.btnClose = Btn("_btn _close", cpo, 800, 450, cp.closePromoGame).gameObject;
        // The SDK's interstitial event opens the cross promo, and the reward events report to the
        // level manager.
        sdk.onInterstitial.AddListener(cp.showZalrefenAds);
        sdk.onRewardDone.AddListener(lm.RewardDone);
        sdk.onRewardFailed.AddListener(lm.RewardFail);

        gm.Camera = cam;
        gm.Arrow = arrow;
        gm.droparea = drop.gameObject;
        gm.levelmanager = lm;
        gm.file = file;
        gm.levelselection = ls;
        gm.gs = gs;
        gm.achievements = ach;
        gm.mainmenu = mmo;
        gm.main = mm;
        gm.plowed = plowed;
        // Each of these arrays holds one entry per village and is filled in the loop below.
        gm.tractor = new GameObject[2];
        gm.harvester = new GameObject[2];
        gm.CameraMoveTo = new GameObject[2];
        gm.carchangearea = new GameObject[2];
        gm.harvesterarea = new GameObject[2];
        drop.attach = attach;
        drop.gamemanager = gm;
        if (tu)
        {
            tu.tractor = new GameObject[2];
            tu.harvester = new GameObject[2];
            tu.trigger1 = new GameObject[2];
            tu.trigger2 = new GameObject[2];
        }

        for (var v = 0; v < 2; v++)
        {
            // Village v is rooted at z = v * 200, so the second village sits 200 units behind the
            // first.
            var root = At("Village" + (v + 1), null, 0, 0, v * 200);
            var scenery = At("Scenery", root, 60, -1, 60, typeof(MeshRenderer));
            var tr = gm.tractor[v] = At("Tractor", root, 10, 0, 0, typeof(Rigidbody), typeof(RCC_CarControllerV3));
            // The tractor body carries the collider, the sound source and the AttachedDttached
            // that drives attaching tools.
            var body = Go("Body", tr, typeof(BoxCollider), typeof(AudioSource), typeof(AttachedDttached));
            var ad = ls.tractor[v] = body.GetComponent<AttachedDttached>();
            var tools = new GameObject[3];
            var fx = new GameObject[3];
            var parks = new GameObject[3];
            for (var k = 0; k < 3; k++)
            {
                // For each tool k, the attached copy hangs inactive under the tractor body, and
                // its work zone starts with the collider off. A parked copy sits under the village
                // root at z 10, 22 or 34, with a disabled zone tagged by Tags[k].
                tools[k] = Off(At(Tools[k], body, 0, 0, -3));
                var job = Zone(Works[k], tools[k], 0, -1, false, Jobs[k]);
                fx[k] = Off(Go(Tools[k] + "Particles", body, typeof(ParticleSystem)));
                parks[k] = At(Tools[k], root, -20, 0, 10 + 12 * k);
                Zone("Zone", parks[k], 0, 4, false).tag = Tags[k];
                // Each work zone's component gets the game manager; only the water job also gets a
                // growing time of 1.
                if (k == 0) job.GetComponent<Plower>().gm = gm;
                else if (k == 1) job.GetComponent<Seeder>().gm = gm;
                else
                {
                    job.GetComponent<Water>().gm = gm;
                    job.GetComponent<Water>().growtime = 1;
                }
            }
            // Both villages' tractors share the same Attach button, activator toggle, handle,
            // progress bar and arrow.
            ad.attachedDttached = attach;
            ad.plowAttached = tools[0];
            ad.seedingAttached = tools[1];
            ad.waterAttached = tools[2];
            ad.plowDttached = parks[0];
            ad.seedingDttached = parks[1];
            ad.waterDttached = parks[2];
            ad.PlowParticles = fx[0];
            ad.SeedParticles = fx[1];
            ad.waterParticles = fx[2];
            ad.activator = tog;
            ad.activatorHandle = handle;
            ad.target = arrow.transform;
            ad.source = body.GetComponent<AudioSource>();
            ad.attachdetachSound = Clip("AttachDetach");
            ad.waterSound = Clip("WaterSpray");
            ad.levelmanager = lm;
            ad.progressbar = prog;
            // The drop area is tied only to the first village's tractor.
            if (v == 0) drop.attachdetach = ad;

            var hv = gm.harvester[v] = At("Harvester", root, 25, 0, 0, typeof(Rigidbody), typeof(RCC_CarControllerV3));
            var hb = Go("Body", hv, typeof(BoxCollider));
            // The reel animator starts disabled. The header zone below has its collider on and
            // spawns the harvest particle prefab.
            Go("Reel", hb, typeof(Animator)).GetComponent<Animator>().enabled = false;
            Zone("Header", hb, 0, 3, true, typeof(Harvester)).GetComponent<Harvester>().particles = parts;

            var fields = new GameObject[8];
            for (var i = 0; i < 8; i++)
            {
                // Fields form two rows of four, 25 units apart. Example: field 5 has column 5 % 4
                // = 1 and row 5 / 4 = 1, giving x 65 and z 55.
                var f = fields[i] = At("Field" + i, root, 40 + i % 4 * 25, 0, 30 + i / 4 * 25, typeof(MeshRenderer), typeof(Plowing), typeof(Harvesting));
                f.transform.localScale = new Vector3(20, 20, 1);
                f.GetComponent<MeshRenderer>().material = Mat("Field");
                var p = f.GetComponent<Plowing>();
                p.PlowingQuad = quad;
                p.QX = p.QY = -0.5f;
                p.size = new Vector3(0.25f, 0.25f, 1);
                p.POXS = p.POYS = -0.375f;
                p.POXE = p.POSYE = 0.375f;
                p.plowed = plowed;
                p.plain = plain;
                var h = f.GetComponent<Harvesting>();
                // Field i gets crops[i] in both villages, so the same crop entry serves field i of
                // each village.
                h.crop = crops[i];
                h.CropsParent = f;
                h.growtime = 1;
                h.size = V(0.05f);
                h.finalsize = V(0.08f);
            }
            // The level for village v lists its eight fields and the three parked tools.
            lm.level[v] = new LevelManager.levels { Levels = fields, Machines = parks };
            gm.CameraMoveTo[v] = At("CameraPoint", root, 60, 20, 0);
            gm.CameraMoveTo[v].transform.localEulerAngles = new Vector3(35, 0, 0);
            // The car change and harvester parking zones start inactive; each knows its village's
            // tractor body or harvester body.
            var cc = Off(Zone("CarChange", root, 10, -10, true, typeof(CarChange))).GetComponent<CarChange>();
            cc.levelmanager = lm;
            cc.tractor = body;
            gm.carchangearea[v] = cc.gameObject;
            var hp = Off(Zone("Parking", root, 25, -10, true, typeof(Harvesterparked))).GetComponent<Harvesterparked>();
            hp.gamemanager = gm;
            hp.harvester = hb;
            gm.harvesterarea[v] = hp.gameObject;
            // The scenery of each village is handed to level selection as v1 or v2.
            if (v == 0) ls.v1 = scenery;
            else ls.v2 = scenery;
            if (!tu) continue;
            tu.tractor[v] = tr;
            tu.harvester[v] = hv;
            // Pick-up and work zones exist only in the tutorial, start inactive and report to the
            // tutorial with the tractor body.
            var mp = (tu.trigger1[v] = Off(Zone("PickUpZone", root, -20, 4, true, typeof(MachinePickUp)))).GetComponent<MachinePickUp>();
            mp.tractor = body;
            mp.tutorial = tu;
            var sw = (tu.trigger2[v] = Off(Zone("WorkZone", root, 40, 20, true, typeof(StartWork)))).GetComponent<StartWork>();
            sw.tractor = body;
            sw.tutorial = tu;
        }
        // The game manager's plowing starts as the first field of the first village.
        gm.plowing = lm.level[0].Levels[0].GetComponent<Plowing>();
        if (!tu) return;

        var tp = tu.gameObject;
        // The tutorial object was created at the root and is moved under the canvas here. Its
        // texts and arrows below are therefore UI children.
        tp.transform.SetParent(canvas.transform, false);
        tu.Dailgue = tp;
        tu.mainmenu = Txt("MenuText", tp, 0, -450);
        tu.village = Txt("VillageText", tp, 0, -450);
        tu.field = Txt("FieldText", tp, 0, -450);
        tu.gameplay = Txt("GameText", tp, 0, -450);
        tu.mainmenuarrow = Off(Img("PlayArrow", tp, -300, -100).gameObject);
        tu.levelselection = Off(Img("FieldArrow", tp, -310, 280).gameObject);
        tu.activatorarrow = Off(Img("ActivatorArrow", tp, 0, -100).gameObject);
        // The tutorial exit button calls tu.Loading first, then starts loading Gameplay through
        // the shared loading screen.
        tu.exit = Off(Btn("Exit", tp, 880, 460, tu.Loading, () => load.OnClick("Gameplay")).gameObject);
        // In the tutorial, the HUD pause button starts inactive.
        tu.pause = Off(pauseBtn.gameObject);
        tu.rateus = mm.rateusbtn;
        tu.moregames = mm.moregamesbtn;
        tu.backbtn = ls.back.gameObject;
        tu.attach = attach;
        tu.play = play;
        tu.activator = tog;
        tu.gamemanager = gm;
        tu.levelmanager = lm;
        tu.camera = cam.GetComponent<RCC_Camera>();
        tu.gs = gs;
        // Play starts not interactable in the tutorial. Its tutorial listener runs after
        // mm.PlayBTN, which was added first.
        play.interactable = false;
        play.onClick.AddListener(tu.PlayBtnClick);
        ls.village1.onClick.AddListener(tu.VillageSelected);
        ls.village2.onClick.AddListener(tu.VillageSelected);
        ls.crop.onClick.AddListener(tu.CropClick);
        ls.vegetable.onClick.AddListener(tu.VegetableClick);
        // Field button 0 runs ls.LevelSelected(0) first, then the tutorial's WheatSelectd.
        ls.fields[0].onClick.AddListener(tu.WheatSelectd);
        // The toggle's tutorial listener runs after lm.Activator, which was added first.
        tog.onValueChanged.AddListener(on => tu.OnActivateMachine());
    }

    static Button FieldButton(LevelSelection ls, int i)
    {
        // Fields 0 to 3 go under crops and 4 to 7 under vegetables. x is -2000 when i % 4 < 2,
        // else 2000; y is 180 for even i, -145 for odd. Example: i = 5 gives vegetables, x -2000,
        // y -145.
        var b = Btn("Field" + i, i < 4 ? ls.cropselection : ls.vegetableselection, i % 4 < 2 ? -2000 : 2000, i % 2 == 0 ? 180 : -145, () => ls.LevelSelected(i));
        b.gameObject.AddComponent<CanvasGroup>();
        // Children are added in the order Icon, Stage, Progress, which sets their child indices 0,
        // 1 and 2.
        Img("Icon", b.gameObject, 0, 60).sprite = Spr(Crops[i]);
        Img("Stage", b.gameObject, 0, 0);
        var fill = Img("Fill", Ui("Progress", b.gameObject, 0, -80), 0, 0).gameObject;
        // The fill holds four steps 60 units apart, from x -90 to 90, each with a transparent Tick
        // image.
        for (var j = 0; j < 4; j++) Img("Tick", Img("Step" + j, fill, -90 + 60 * j, 0).gameObject, 0, 0, 0);
        return b;
    }
}
