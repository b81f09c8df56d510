/*
 * Runs one farming level in four stages (plowing, seeding, watering, harvesting) for the village
 * chosen by levelmanager.village. It also handles pause, level complete, game over, replay, next
 * level and return to the main menu. Each stage-start method runs btnStart once per session,
 * guarded by chkstart, and then waits one second before giving a vehicle to the camera, building
 * the field content and zeroing the progress slider. The matching Check method turns the remaining
 * count into progress; at the threshold it saves the stage number, shows the drop area and
 * retracts the tool UI. All the arrays here are indexed by village, and Reset restores both
 * vehicles and the field between runs.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using UnityEngine.UI;
using DG.Tweening;
using QuickEngine.Extensions;


/// <summary>
/// Start fetches an AudioSource and an Achievements component from this same GameObject, so both
/// must sit beside this component; the Inspector value of achievements is overwritten.
/// </summary>
public class GameManager : MonoBehaviour
{

    /// <summary>
    /// This field is named like the UnityEngine.Camera type and hides it inside the class, which is
    /// why the camera component is fetched with its fully qualified name below.
    /// </summary>
    public GameObject Camera;

    //Game Play
    public GameObject Plower, DustTrial, WaterMahine, WaterParticle;
    /// <summary>
    /// Gameplay and Controls are UI panels shown at anchored Y 0 and pushed off-screen by sliding
    /// them vertically.
    /// </summary>
    public GameObject Gameplay;
    /// <summary>
    /// Attach and Acitvator are slid horizontally between on-screen and off-screen X positions
    /// scaled by Scale.x; Acitvator also carries the Toggle that is cleared when a stage ends.
    /// </summary>
    public GameObject Attach, Acitvator;
    public GameObject Controls;
    public GameObject Arrow;

    /// <summary>
    /// Its DropArea.chk is cleared at every stage start and stage end, and the object is shown only
    /// after a stage completes.
    /// </summary>
    public GameObject droparea;

    /// <summary>
    /// Both arrays are indexed by levelmanager.village. A tractor's first child must hold an
    /// AttachedDttached and an AudioSource, and a harvester's first grandchild must hold an
    /// Animator.
    /// </summary>
    public GameObject[] tractor, harvester;

    //Cameraship
    public GameObject[] CameraMoveTo;
   
    /// <summary>
    /// carchangearea[v] supplies the tractor's reset pose. harvesterarea[v] supplies the
    /// harvester's reset pose and is also the parking target shown after harvesting.
    /// </summary>
    public GameObject[] carchangearea, harvesterarea;


    public Plowing plowing;
    public LevelManager levelmanager;
     /// <summary>
     /// Saved by btnStart before the camera flies to the village; MainMenu and Nextlevel tween the
     /// camera back to this pose.
     /// </summary>
     Vector3 lastcam_pos, lastcam_rotation;

    public Storeitems file;

    public LevelSelection levelselection;
    /// <summary>
    /// Set by btnStart and cleared only by MainMenu and Nextlevel, so later stage starts in the
    /// same run, including after Replay, skip the camera fly-in.
    /// </summary>
    bool chkstart;
    AudioSource source;
    public ZalrefenGS gs;
    public Achievements achievements;
    

    /// <summary>
    /// Static, so the count carries across levels for the life of the process; LevelComplete shows
    /// the rating popup on every third completion.
    /// </summary>
    public static int rateCount = 0;
    // Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
        achievements = GetComponent<Achievements>();
    }

    /// <summary>
    /// Stops the orbit, records the camera pose, slides Gameplay and Controls into view and then
    /// parks Attach at 110 with its button disabled. Finally it flies the camera over one second to
    /// CameraMoveTo[village], where RCC_Camera takes over.
    /// </summary>
    public void btnStart()
    {
        Camera.GetComponent<RotateAround>().enabled = false;
        chkstart = true;
        lastcam_pos = Camera.transform.position;
        lastcam_rotation = Camera.transform.eulerAngles;
        Gameplay.GetComponent<RectTransform>().DOAnchorPosY(0 * Scale.x, 0.5f).OnComplete(() =>
        {
            Attach.GetComponent<RectTransform>().DOAnchorPosX(110 * Scale.x, 0.5f);
            Attach.GetComponent<Button>().interactable = false;
        });
        Controls.GetComponent<RectTransform>().DOAnchorPosY(0 * Scale.x, 0.5f);


        //Move Camera
		Camera.transform.DOMove(CameraMoveTo[levelmanager.village].transform.position, 1);
				Camera.transform.DORotate (CameraMoveTo [levelmanager.village].transform.eulerAngles, 1)
			.OnComplete (() => {
			Camera.GetComponent<RCC_Camera> ().enabled = true;
			Arrow.SetActive (true);
		}).OnUpdate (() => {
			// Runs every frame of the rotate tween; a near clip plane of zero or less is raised to
			// 1 while the tween lasts.
			if(Camera.GetComponent<UnityEngine.Camera>().nearClipPlane <= 0)
			{
				Camera.GetComponent<UnityEngine.Camera>().nearClipPlane = 1;
			}
		});

    }

    /// <summary>
    /// check is the remaining count at which the current stage completes. tquads is the plowing
    /// total, kept as a float so the division in CheckPlowing is not integer division.
    /// </summary>
    public float check, tquads;
    /// <summary>
    /// Each panel below carries the same header attribute, so each repeats the header.
    /// </summary>
    [Header("UI Related")]
    //Pause Panel
    public GameObject pause;
    [Header("UI Related")]
    //Level Complete Panel
    public GameObject levelcomplete;
    [Header("UI Related")]
    //Game Over Panel
    public GameObject gameover;
    [Header("UI Related")]
    //MainMenu Panel
    public GameObject mainmenu;
    [Header("UI Related")]
    //Loading Panel
    public GameObject loading;
    [Header("UI Related")]
    //Rate supper tractor
    public GameObject btnRatePop;

    public Image loadingbar;
    public MainMenu main;
    public Slider progress;
    public Text progresstext;
    ///////////////////////////////////////////////
    ///////////////////////////////////////////////
    ///////////////////////////////////////////////
    ///////////////////////////////////////////////
    public void StarPlowing()
    {
        if (!chkstart)
        {
            btnStart();
        }
        // A one-second DOTween on this object's scale used as a timer; its OnComplete fires after
        // the camera tween started by btnStart has finished.
        transform.DOScale(1, 1).OnComplete(() =>
        {
            Camera.GetComponent<RCC_Camera>().SetPlayerCar(tractor[levelmanager.village]);
			achievements.StartTimerOFWORK ();
            TractorControl();
            Attach.GetComponent<RectTransform>().DOAnchorPosX(175 * Scale.x, 0.5f);

            //Arrow
            Arrow.SetActive(true);
            
			// CreatePlowingGround returns the number of quads to plow; plowingqauds is then
			// counted down before each CheckPlowing call.
			plowingqauds = plowing.CreatePlowingGround();
            tquads = plowingqauds;
            // The stage completes when at most 10% of the quads remain, rounded up: 95 quads gives
            // Mathf.Ceil(9.5) = 10.
            check = Mathf.Ceil(plowingqauds * 0.1f);
            //Content
            droparea.GetComponent<DropArea>().chk = false;
            progress.value = 0;
            progresstext.text = ((int)(progress.value * 100)) + "%";
        });
    }
    //Check Plowing quads 
    public int plowingqauds;

    public Texture plowed;
    public void CheckPlowing()
    {
        // With tquads 95 and 10 quads left, done = 1 - 10/95 ≈ 0.895, shown as "89%" because the
        // cast truncates.
        var done = 1 - plowingqauds / tquads;
        progress.DOValue(done, 0.5f);
        progresstext.text = ((int)(done * 100)) + "%";
        // The completion block can run again if this method is called again after the threshold is
        // reached.
        if (plowingqauds <= check)
        {
            // string.Empty forces string concatenation instead of integer addition, so level 3 in
            // village 1 gives the key "31". The stored value is the stage number: 1 plowing, 2
            // seeding, 3 watering, 4 harvesting.
            file.Save(levelmanager.curLevel + string.Empty + levelmanager.village, 1);
            source.Play();
            // Switches the field to its plowed texture before the grid is deleted, so the ground
            // keeps its finished look.
            plowing.GetComponent<Renderer>().material.SetTexture("_MainTex", plowing.plowed);
            plowing.DeleteGrid();
            droparea.SetActive(true);
            levelmanager.PointToDropArea();
            Acitvator.GetComponent<Toggle>().isOn = false;
            tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().chkDttached = true;
            tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().Activated();
			Acitvator.GetComponent<RectTransform> ().DOAnchorPosX (-110*Scale.x, 0.25f);
			Attach.GetComponent<Button> ().interactable = false;
			Attach.GetComponent<RectTransform> ().DOAnchorPosX (110*Scale.x, 0.5f);
            levelmanager.GreenArrow.SetActive(false);
            droparea.GetComponent<DropArea>().chk = false;
            levelmanager.invoke = false;
            levelmanager.GetComponent<AudioSource>().Stop();
            // Y 70 is the slider's hidden position, the same one Reset uses; Harvesting shows it
            // at -70.
            progress.GetComponent<RectTransform>().DOAnchorPosY(70 * Scale.x, 0.5f);
            gs.IncrementAchievement("YOUR_ACHIEVEMENT_ID_PLOWING");

        }
    }

    public void StartSeeding()
    {
        if (!chkstart)
        {
            btnStart();
        }
        // Same one-second delay as StarPlowing, giving btnStart's camera tween time to finish.
        transform.DOScale(1, 1).OnComplete(() =>
        {
            levelmanager.GreenArrow.SetActive(true);
            Camera.GetComponent<RCC_Camera>().SetPlayerCar(tractor[levelmanager.village]);
            TractorControl();
            Attach.GetComponent<RectTransform>().DOAnchorPosX(110 * Scale.x, 0.5f);
            plowing.GetComponent<Renderer>().material.SetTexture("_MainTex", plowing.plowed);
            // Crops are planted as the unripe variant; cropsleft read right after creation gives
            // the stage total.
            plowing.GetComponent<Harvesting>().CreateCrops(plowing.GetComponent<Harvesting>().crop.unripe);
            plants = plowing.GetComponent<Harvesting>().cropsleft;
            tplants = plants;
            // Same 10% rule as plowing: 42 plants gives Mathf.Ceil(4.2) = 5.
            check = Mathf.Ceil(plants * 0.1f);
            droparea.GetComponent<DropArea>().chk = false;
			Arrow.SetActive (true);
            progress.value = 0;
            progresstext.text = ((int)(progress.value * 100)) + "%" ;

        });
    }
    /// <summary>
    /// Plants still to seed; counted down before each CheckSeeding call.
    /// </summary>
    public int plants;
    public void CheckSeeding()
    {
        // The float cast is needed because plants and tplants are both ints; integer division
        // would yield 0 until the count reaches zero.
        var done = 1 - (float)plants / tplants;
        progress.DOValue(done, 0.5f);
        progresstext.text = ((int)(done * 100)) + "%";
        if (plants <= check)
        {
            file.Save(levelmanager.curLevel + string.Empty + levelmanager.village, 2);
            source.Play();
            droparea.SetActive(true);
            levelmanager.PointToDropArea();
            // Grows the seeded crops, so the field is ready for the watering stage.
            plowing.GetComponent<Harvesting>().Grow();

            Acitvator.GetComponent<Toggle>().isOn = false;
            tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().chkDttached = true;
            tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().Activated();
			Acitvator.GetComponent<RectTransform> ().DOAnchorPosX (-110*Scale.x, 0.25f);
			Attach.GetComponent<Button> ().interactable = false;
			Attach.GetComponent<RectTransform> ().DOAnchorPosX (110*Scale.x, 0.5f);

            droparea.GetComponent<DropArea>().chk = false;
            levelmanager.GreenArrow.SetActive(false);
            levelmanager.invoke = false;
            levelmanager.GetComponent<AudioSource>().Stop();
            progress.GetComponent<RectTransform>().DOAnchorPosY(70 * Scale.x, 0.5f);
        }
    }

    public void Watering()
    {
        if (!chkstart)
        {
            btnStart();
        }
        transform.DOScale(1, 1).OnComplete(() =>
        {
            levelmanager.GreenArrow.SetActive(true);
            Camera.GetComponent<RCC_Camera>().SetPlayerCar(tractor[levelmanager.village]);
            TractorControl();
            Attach.GetComponent<RectTransform>().DOAnchorPosX(110 * Scale.x, 0.5f);
            // Removes the seeded plants before watering builds its own set.
            plowing.GetComponent<Harvesting>().DeletePlants();
            // watering returns how many plants need water; tplants is shared and holds the total
            // for whichever of seeding or watering is running.
            wpalnts = plowing.GetComponent<Harvesting>().watering();
            tplants = wpalnts;
            plowing.GetComponent<Renderer>().material.SetTexture("_MainTex", plowing.plowed);
            droparea.GetComponent<DropArea>().chk = false;
			Arrow.SetActive (true);
            progress.value = 0;
            progresstext.text = ((int)(progress.value * 100)) + "%" ;

        });
    }
    /// <summary>
    /// Plants still to water, counted down before each CheckWatering call.
    /// </summary>
    public int wpalnts;
    public void CheckWatering()
    {
        var done = 1 - (float)wpalnts / tplants;
        progress.DOValue(done, 0.5f);
        progresstext.text = ((int)(done * 100)) + "%";
        // Watering completes at one or fewer plants left rather than at check: with 50 plants, one
        // left gives 1 - 1/50 = 0.98, or "98%".
        if (wpalnts <= 1)
        {
            file.Save(levelmanager.curLevel + string.Empty + levelmanager.village, 3);
            source.Play();
            droparea.SetActive(true);
            levelmanager.PointToDropArea();

            Acitvator.GetComponent<Toggle>().isOn = false;
            tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().chkDttached = true;
            tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().Activated();
			Acitvator.GetComponent<RectTransform> ().DOAnchorPosX (-110*Scale.x, 0.25f);
			Attach.GetComponent<Button> ().interactable = false;
			Attach.GetComponent<RectTransform> ().DOAnchorPosX (110*Scale.x, 0.5f);

            droparea.GetComponent<DropArea>().chk = false;
            levelmanager.GreenArrow.SetActive(false);
            levelmanager.invoke = false;
            levelmanager.GetComponent<AudioSource>().Stop();
            progress.GetComponent<RectTransform>().DOAnchorPosY(70 * Scale.x, 0.5f);
            // plant growing with water
            achievements.GrowSugarcane();
        }
    }
    /// <summary>
    /// Switches to the harvester. Attach and Acitvator slide off-screen, the harvester's animator
    /// starts, and the progress slider is shown at Y -70.
    /// </summary>
    public void Harvesting()
    {

        if (!chkstart)
        {
            btnStart();
        }
        transform.DOScale(1, 1).OnComplete(() =>
        {
            // Places the green arrow on the field itself instead of activating it, as the other
            // stages do.
            levelmanager.GreenArrow.transform.position = plowing.transform.position;
            Camera.GetComponent<RCC_Camera>().SetPlayerCar(harvester[levelmanager.village]);
            Attach.GetComponent<RectTransform>().DOAnchorPosX(-110 * Scale.x, 0.5f);
			Acitvator.GetComponent<RectTransform>().DOAnchorPosX(-110*Scale.x, 0.25f);

            HarvesterControl();
            harvester[levelmanager.village].transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = true;

            plowing.GetComponent<Harvesting>().DeletePlants();
            // StartHarvesting returns the crop count; tcplants keeps it as the total for the
            // progress ratio.
            cplants = plowing.GetComponent<Harvesting>().StartHarvesting();
            tcplants = cplants;
			Arrow.SetActive (true);
            levelmanager.Arrow.SetTarget(plowing.transform);
            plowing.GetComponent<Renderer>().material.SetTexture("_MainTex", plowing.plowed);
            progress.value = 0;
            progresstext.text = ((int)(progress.value * 100)) + "%";

            //Show Slider
            progress.GetComponent<RectTransform>().DOAnchorPosY(-70 * Scale.x, 0.5f);
        });
    }
    public int cplants;
    public int tplants;
    /// <summary>
    /// Total crops for the harvest, set once in Harvesting and never counted down.
    /// </summary>
    private int tcplants;
    public void ChkHarvesting()
    {
        var done = 1 - (float)cplants / tcplants;
        progress.DOValue(done, 0.5f);
        progresstext.text = ((int)(done * 100)) + "%";
        // Unlike the other stages, harvesting completes only when no crops remain.
        if (cplants <= 0)
        {
            
            file.Save(levelmanager.curLevel + string.Empty + levelmanager.village, 4);
            source.Play();
            progress.GetComponent<RectTransform>().DOAnchorPosY(70 * Scale.x, 0.5f);
            //This step is complete level unlocking the next
            file.SaveBool((levelmanager.curLevel + 1) + "lock" + levelmanager.village, true);
            Arrow.SetActive(true);
			// Shows the parking area and points the arrow at it. HarvesterParked later hides it
			// and finishes the level.
			harvesterarea[levelmanager.village].SetActive (true);
            levelmanager.Arrow.SetTarget(harvesterarea[levelmanager.village].transform);
            levelmanager.GreenArrow.SetActive(false);
            harvester[levelmanager.village].transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = false;
            // Same drag value that Reset restores after its settling period.
            harvester[levelmanager.village].GetComponent<Rigidbody>().drag = 0.05f;

            levelmanager.invoke = false;
            levelmanager.GetComponent<AudioSource>().Stop();
			progress.GetComponent<RectTransform>().DOAnchorPosY(70*Scale.x ,0.5f).SetDelay(1);

            if (levelmanager.timer >= 40)
            {
                gs.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HARVEST_TIME");
            }
            achievements.CheckFieldTime();
            achievements.EatAllCrops();
            achievements.EatCarrots();
            achievements.Village1Complete();
            achievements.Village2Complete();

        }
    }
	/// <summary>
	/// Hides the parking area, removes control of both vehicles, hides the arrow and shows the
	/// level-complete screen.
	/// </summary>
	public void HarvesterParked(){
        harvesterarea[levelmanager.village].SetActive(false);
		harvester [levelmanager.village].GetComponent<RCC_CarControllerV3> ().canControl = false;
		tractor [levelmanager.village].GetComponent<RCC_CarControllerV3> ().canControl = false;
        levelmanager.Arrow.gameObject.SetActive(false);
        LevelComplete();
	}

    /// <summary>
    /// With timeScale set to 0, ordinary tweens stop. SetUpdate(true) runs these slides on unscaled
    /// time, and the Screen.height + 1080 offset moves the panels off-screen whatever the
    /// resolution.
    /// </summary>
    public void Pausebtn()
    {
        pause.SetActive(true);
        Time.timeScale = 0;
        Controls.GetComponent<RectTransform>().DOAnchorPosY(-UnityEngine.Screen.height - 1080, 0.5f).SetUpdate(true);
        Gameplay.GetComponent<RectTransform>().DOAnchorPosY(UnityEngine.Screen.height + 1080, 0.5f).SetUpdate(true);
        //Pasue Sounds
        tractor[levelmanager.village].transform.GetChild(0).
            GetComponent<AudioSource>().Pause();
       
        levelmanager.GetComponent<AudioSource>().Stop();
       DisableSounds();
    }
    /// <summary>
    /// Restores timeScale first, so the tweens without SetUpdate(true) can run. The tractor's
    /// engine audio resumes only while levelmanager.process is 2.
    /// </summary>
    public void Continue()
    {
        pause.SetActive(false);
        Time.timeScale = 1;
        Controls.GetComponent<RectTransform>().DOAnchorPosY(0 * Scale.x, 0.5f);
        Gameplay.GetComponent<RectTransform>().DOAnchorPosY(0 * Scale.x, 0.5f);
        if (levelmanager.process == 2)
        {
            tractor[levelmanager.village].transform.GetChild(0).
           GetComponent<AudioSource>().Play();

        }
        EnableSounds();
        ZalrefenSdk.Instance.HideBanner();
    }
    
    /// <summary>
    /// Hides every overlay, detaches the camera from the vehicle and tweens it back to the pose
    /// btnStart saved. The UI returns in sequence: Attach, then Controls and Gameplay, then the
    /// main menu animation.
    /// </summary>
    public void MainMenu()
    {
        var lvlsnd = levelselection.source;
        pause.SetActive(false);
        levelcomplete.SetActive(false);
        gameover.SetActive(false);
        Time.timeScale = 1;
        levelmanager.Arrow.gameObject.SetActive(false);
        levelmanager.invoke = false;
        Camera.GetComponent<RCC_Camera>().enabled = false;
        Camera.GetComponent<RCC_Camera>()._playerCar = null;
        Camera.transform.DOMove(lastcam_pos, 1);
        Camera.transform.DORotate(lastcam_rotation, 1)
            .OnComplete(() =>
            {
                Camera.GetComponent<RotateAround>().enabled = true;
            });
        Attach.GetComponent<Button>().interactable = false;
        Attach.GetComponent<RectTransform>().DOAnchorPosX(-110 * Scale.x, 0.5f)
            .OnComplete(() =>
        {
            
            Controls.GetComponent<RectTransform>().DOAnchorPosY(-1080 * Scale.x, 0.5f);
            main.main.SetActive(true);
            main.levelselection.SetActive(true);
            Gameplay.GetComponent<RectTransform>().DOAnchorPosY(1080 * Scale.x, 0.5f).OnComplete(() => {
                main.MainMenu_In_Animation();
            });
        });
        // The level-selection music fades out over 0.5 s, switches to the village's menu clip and
        // fades back in. Reset and levelselection.Start also run in this callback, so they happen
        // 0.5 s after the menu is chosen.
        lvlsnd.DOFade(0, .5f).OnComplete(()=> 
        {
            lvlsnd.clip = levelselection.mainmenu[levelmanager.village];
            lvlsnd.Play();
            lvlsnd.DOFade(1, .5f);
            Reset();
            levelselection.Start();
        });
        // Clearing chkstart makes the next stage start run btnStart and the camera fly-in again.
        chkstart = false;
        EnableSounds();
        achievements.StopTime();
    }

    /// <summary>
    /// Covers the scene with the loading image before resetting and restarting the level. chkstart
    /// stays true, so the next stage start skips btnStart.
    /// </summary>
    public void Replay()
    {
        pause.SetActive(false);
        gameover.SetActive(false);
        levelcomplete.SetActive(false);
        loading.SetActive(true);
        Time.timeScale = 1;
        // LevelComplete and GameOver disable RCC_Camera, so Replay turns it back on.
        if (!Camera.GetComponent<RCC_Camera>().enabled){
			Camera.GetComponent<RCC_Camera>().enabled = true;
        }
		
        // Reset and levelmanager.start run only once the loading image is fully opaque; the image
        // fades out after a further one-second delay.
        loading.GetComponent<Image>().DOFade(1, 0.5f).OnComplete(() =>
        {
            Reset();
            levelmanager.start();
            Controls.GetComponent<RectTransform>().DOAnchorPosY(0 * Scale.x, 0.5f);
            Gameplay.GetComponent<RectTransform>().DOAnchorPosY(0 * Scale.x, 0.5f);
            loading.GetComponent<Image>().DOFade(0, 0.5f).OnComplete(() =>
            {
                loading.SetActive(false);
            }).SetDelay(1);
        });
        
        EnableSounds();
    }
    /// <summary>
    /// Ends a level after harvesting. It stops timers and sounds, pushes the HUD off-screen on
    /// unscaled time and shows the completion panel.
    /// </summary>
    public void LevelComplete()
    {
        // rateCount counts completions across levels, e.g. 3, 6 and 9 are divisible by 3 and show
        // the popup.
        rateCount++;
        if (rateCount%3==0){
            btnRatePop.SetActive(true);
        }
        //Stop Sound
        levelmanager.invoke = false;
        // CancelInvoke with a method name cancels only calls scheduled on this component under
        // that name.
        CancelInvoke("TimeFormat");
        levelmanager.Arrow.gameObject.SetActive(false);
        Camera.GetComponent<RCC_Camera>().enabled = false;
        levelcomplete.SetActive(true);
        Controls.GetComponent<RectTransform>().DOAnchorPosY(-UnityEngine.Screen.height - 1080, 0.5f).SetUpdate(true);
        Gameplay.GetComponent<RectTransform>().DOAnchorPosY(UnityEngine.Screen.height  + 1080, 0.5f).SetUpdate(true);
        // From level 7 on, the fourth child of the panel's first child moves instantly to X 343;
        // Reset moves it back to 0.
        if (levelmanager.curLevel >= 7)
        {
            levelcomplete.transform.GetChild(0).
                GetChild(3).
                GetComponent<RectTransform>().
                DOAnchorPosX(343, 0);
        }
        //Stop Sound
        tractor[levelmanager.village].transform.GetChild(0).
            GetComponent<AudioSource>().Pause();
        
        

        levelmanager.GetComponent<AudioSource>().Stop();
        DisableSounds();

        ZalrefenSdk.Instance.ShowSequence(0);
        ZalrefenSdk.Instance.LogEvent("Level success", "Level Complete", "done", 1);

    }

    /// <summary>
    /// Same shutdown as LevelComplete, plus stopping the achievements timer, without the rating
    /// prompt or the completion save.
    /// </summary>
    public void GameOver()
    {
        levelmanager.invoke = false;
        CancelInvoke("TimeFormat");
        levelmanager.Arrow.gameObject.SetActive(false);
        Camera.GetComponent<RCC_Camera>().enabled = false;
        gameover.SetActive(true);
        Controls.GetComponent<RectTransform>().DOAnchorPosY(-UnityEngine.Screen.height - 1080, 0.5f).SetUpdate(true);
        Gameplay.GetComponent<RectTransform>().DOAnchorPosY( UnityEngine.Screen.height + 1080, 0.5f).SetUpdate(true);
        Debug.Log(UnityEngine.Screen.height);
        //Stop Sound
        tractor[levelmanager.village].transform.GetChild(0).
            GetComponent<AudioSource>().Pause();
        
		levelmanager.GetComponent<AudioSource>().Stop();
        DisableSounds();
		achievements.StopTime ();
        gs.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAME_OVER");
        ZalrefenSdk.Instance.LogEvent("Level success", "Level Failed", "fail", 0);
    }

    /// <summary>
    /// Closes the completion panel, resets the level and opens level selection. After the camera's
    /// one-second return it opens village 1 for village index 0 and village 2 otherwise.
    /// </summary>
    public void Nextlevel()
    {


        //Camera
        levelcomplete.SetActive(false);


        CancelInvoke("TimeFormat");
        Camera.GetComponent<RCC_Camera>().enabled = false;
        Camera.GetComponent<RCC_Camera>()._playerCar = null;
        Attach.GetComponent<RectTransform>().DOAnchorPosX(-175 * Scale.x, 0.5f);
        // Invoke runs on scaled time, so Reset happens 0.2 s after this call.
        Invoke("Reset", .2f);
        //operations
        main.main.SetActive(true);
        main.levelselection.SetActive(true);
        main.PlayBTN();

        Camera.transform.DOMove(lastcam_pos, 1);
        Camera.transform.DORotate(lastcam_rotation, 1).OnComplete(() =>
        {
            
            Camera.GetComponent<RotateAround>().enabled = true;
            if(levelmanager.village == 0)
            {
                main.GetComponent<LevelSelection>().Village1();
            }
            else
            {
                main.GetComponent<LevelSelection>().Village2();
            }
        });
        chkstart = false;

        EnableSounds();

    }


    /// <summary>
    /// Hands control to the tractor and stops the harvester. KillOrStartEngine is called only when
    /// engineRunning differs from the wanted state.
    /// </summary>
    public void TractorControl()
    {
        harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = false;
        if (harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().engineRunning)
        {
            harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
        }

        tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = true;
        if (!tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().engineRunning)
        {
            tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
        }
    }
    /// <summary>
    /// Mirror of TractorControl: the harvester gets control and a running engine, and the tractor
    /// loses both.
    /// </summary>
    public void HarvesterControl()
    {
        harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = true;
        if (!harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().engineRunning)
        {
            harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
        }

        tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = false;
        if (tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().engineRunning)
        {
            tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
        }
    }
    /// <summary>
    /// Removes control from both vehicles of the current village, calling KillOrStartEngine only
    /// for an engine that is running.
    /// </summary>
    public void DisabelControls()
    {
        harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = false;
        if (harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().engineRunning)
        {
            harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
        }

        tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = false;
        if (tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().engineRunning)
        {
            tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
        }
    }
    /// <summary>
    /// Acts only on the vehicles of the current village; the other villages' vehicles are
    /// untouched.
    /// </summary>
    public void EnableSounds()
    {
        tractor[levelmanager.village].
                GetComponent<RCC_CarControllerV3>().
                engineSoundOn.enabled = true;

        harvester[levelmanager.village].
                GetComponent<RCC_CarControllerV3>().
                engineSoundOn.enabled = true;
    }
    public void DisableSounds()
    {
        tractor[levelmanager.village].
                GetComponent<RCC_CarControllerV3>().
                engineSoundOn.enabled = false;

        harvester[levelmanager.village].
                GetComponent<RCC_CarControllerV3>().
                engineSoundOn.enabled = false;
    }
    /// <summary>
    /// Returns the current village's vehicles to their spawn poses, puts every tool back on the
    /// ground and clears the field and the markers.
    /// </summary>
    public void Reset()
    {
        levelcomplete.transform.GetChild(0).
            GetChild(3).
            GetComponent<RectTransform>().
            DOAnchorPosX(0, 0);

        tractor[levelmanager.village].transform.position = carchangearea[levelmanager.village].transform.position;
        tractor[levelmanager.village].transform.eulerAngles = carchangearea[levelmanager.village].transform.eulerAngles;

        harvester[levelmanager.village].transform.position = harvesterarea[levelmanager.village].transform.position;
        harvester[levelmanager.village].transform.eulerAngles = harvesterarea[levelmanager.village].transform.eulerAngles;

        harvester[levelmanager.village].transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = false;
        // Each tool ends in its detached state, with the attached model hidden and the detached
        // one shown.
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().plowAttached.SetActive(false);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().PlowParticles.SetActive(false);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().plowDttached.SetActive(true);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().seedingAttached.SetActive(false);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().seedingDttached.SetActive(true);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().waterAttached.SetActive(false);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().waterDttached.SetActive(true);
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().chkDttached = false;
        Acitvator.GetComponent<RectTransform>().DOAnchorPosX(-110 * Scale.x, 0);
        Acitvator.GetComponent<Toggle>().isOn = false;
        tractor[levelmanager.village].transform.GetChild(0).GetComponent<AttachedDttached>().Activated();

        //Controls
        Controls.transform.GetChild(0).GetComponent<RCC_UIController>().OnDisable();
        Controls.transform.GetChild(1).GetComponent<RCC_UIController>().OnDisable();
        Controls.transform.GetChild(2).GetComponent<RCC_UIController>().OnDisable();
        Controls.transform.GetChild(3).GetComponent<RCC_UIController>().OnDisable();
        // Drag of 100 for half a second damps any velocity the bodies carry after being moved; the
        // callback then restores the normal drag of 0.05.
        harvester[levelmanager.village].GetComponent<Rigidbody>().drag = 100;
        tractor[levelmanager.village].GetComponent<Rigidbody>().drag = 100;
        transform.DOScale(1, 0.5f).OnComplete(() =>
        {
            harvester[levelmanager.village].GetComponent<Rigidbody>().drag = 0.05f;
            tractor[levelmanager.village].GetComponent<Rigidbody>().drag = 0.05f;

            // Clears control again after the settling delay, on top of the immediate
            // DisabelControls at the end of Reset.
            harvester[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = false;
            tractor[levelmanager.village].GetComponent<RCC_CarControllerV3>().canControl = false;
        });

        //DeleteGround
        plowing.DeleteGrid();
        plowing.GetComponent<Harvesting>().DeletePlants();

        //Reset GameObject
        plowing.GetComponent<Renderer>().material.SetTexture("_MainTex", plowing.plain);

        //Arrow
        levelmanager.Arrow.gameObject.SetActive(false);
        levelmanager.GreenArrow.SetActive(false);
        carchangearea[levelmanager.village].SetActive(false);
        harvesterarea[levelmanager.village].SetActive(false);
        droparea.SetActive(false);
        progress.GetComponent<RectTransform>().DOAnchorPosY(70 * Scale.x, 0.5f);
        // Stops both engines and removes control right away; the delayed callback above repeats
        // the control part.
        DisabelControls();
    }

}
