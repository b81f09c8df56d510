/*
 * Runs a guided tutorial. Each instruction is typed into a UI Text with DOTween, and the tutorial
 * moves on when a button is clicked or a game counter reaches a limit. The back button and the
 * attach button get their listeners swapped as it goes, so a click runs the handler for the
 * current stage; each stage handler removes itself and adds the next one. Gameplay progress is
 * watched by Check methods that call Invoke on themselves every 0.5 or 1 seconds until a
 * GameManager or LevelManager value meets its condition, then they show the next prompt. When
 * harvesting finishes, the "tutorial" PlayerPrefs flag is stored, and Start reads it on later
 * runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Tutorial : MonoBehaviour {
	//   This can be used to control narrator/Dialogues. It also controls some additional features.
	//
	//   To control a button:
	//   var button= gameObject.GetComponent<Button>();
	//   button.interactable = false; will disable the button

    public GameObject mainmenuarrow;
    public GameObject backbtn;
    public GameObject Dailgue;
    public GameObject levelselection;
    public GameObject activatorarrow;
    public GameObject exit;
    public GameObject pause;
    public GameObject rateus;
    public GameObject moregames;

    public GameObject[] tractor;
    public GameObject[] harvester;
    public GameObject[] trigger1;
    public GameObject[] trigger2;
    

    public Text mainmenu;
    public Text village;
    public Text field;
    public Text gameplay;

    public Button attach;
    public Button play;

    public Toggle activator;

    public GameManager gamemanager;
    public LevelManager levelmanager;
    public RCC_Camera camera;

    public GameObject DummyTractor;
    public ZalrefenGS gs;
    int v;
    /// <summary>
    /// Static, raised by MachinePickUp; Start resets it so each tutorial run begins anew.
    /// OnActivateMachine reads it to pick the stage (1 plow, 2 seed, 3 water) and ignores any other value.
    /// </summary>
    public static int process = 0;


    void Start()
    {
        // Resetting here matters because the value is static and would otherwise carry over from
        // an earlier tutorial run in the same session.
        process = 0;
        // The text takes 1 second to type, then the OnComplete waits another 1.5 seconds before
        // MainMenuArrow. Invoke finds MainMenuArrow by its string name, so renaming that method
        // stops this call.
        mainmenu.DOText("Welcome to Plow Farming 2017", 1).SetEase(Ease.Linear).OnComplete(() =>
        {
            Invoke("MainMenuArrow", 1.5f);
        });
        // HarvesterParked sets this flag. Exit and pause are only turned on here once it is
        // stored.
        if (PlayerPrefs.GetInt("tutorial") == 1)
        {
            exit.SetActive(true);
            pause.SetActive(true);
        }
    }

    public void MainMenuArrow()
    {
        // DOKill stops any typing tween still running on this Text, so an older tween cannot
        // overwrite the new prompt. Clearing the text makes DOText type from empty.
        mainmenu.GetComponent<Text>().DOKill();
        mainmenu.GetComponent<Text>().text = string.Empty;
        mainmenu.GetComponent<Text>().DOText("Lets play!", 1).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
        {
            mainmenuarrow.SetActive(true);
            // Play becomes interactable only after the prompt has finished typing.
            play.interactable = true;
        });
    }

    public void PlayBtnClick()
    {
        // This tween acts as a 1-second timer before the main menu prompt is hidden and the back
        // button is given BackToMainMenu.
        transform.DOScale(1, 1).OnComplete(() => {
            mainmenuarrow.SetActive(false);
            mainmenu.text = string.Empty;
            backbtn.GetComponent<Button>().onClick.AddListener(BackToMainMenu);
        });
        village.text = string.Empty;
        village.GetComponent<Text>().DOText("Choose a village!", 1).SetEase(Ease.Linear).SetDelay(2f);
    }

    public void BackToMainMenu()
    {
        // The listener removes itself, so one registration handles one back click.
        Invoke("MainMenuArrow", 1.5f);
        backbtn.GetComponent<Button>().onClick.RemoveListener(BackToMainMenu);
    }

    public void VillageSelected()
    {
        backbtn.GetComponent<Button>().onClick.RemoveListener(BackToMainMenu);
        // From this point the back button goes back to village selection instead of the main menu.
        backbtn.GetComponent<Button>().onClick.AddListener(BackToVillageSelection);
        Debug.Log("Village Selected");       
        village.GetComponent<Text>().DOKill();
        village.GetComponent<Text>().text = string.Empty;
        village.GetComponent<Text>().DOText("Select Wheat!", 1).SetEase(Ease.Linear).SetDelay(1f).OnComplete(() =>
        {
            backbtn.GetComponent<Button>().onClick.AddListener(BackToVillageSelection);
            levelselection.SetActive(true);
        });
    }

    public void BackToVillageSelection()
    {
        // PlayBtnClick is reused to show the village prompt again; it also adds BackToMainMenu to
        // the back button after its 1-second tween.
        PlayBtnClick();
        Debug.Log("Back To Village Selection");
        levelselection.SetActive(false);
        backbtn.GetComponent<Button>().onClick.RemoveListener(BackToVillageSelection);
        backbtn.GetComponent<Button>().onClick.AddListener(BackToMainMenu);        
        
    }
    public void CropClick()
    {
        village.GetComponent<Text>().text = string.Empty;
        village.GetComponent<Text>().DOText("Select Wheat!", 1).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
        {
            levelselection.SetActive(true);
            backbtn.GetComponent<Button>().onClick.AddListener(BackToVillageSelection);
        });
    }

    public void VegetableClick()
    {
        levelselection.SetActive(false);
        village.GetComponent<Text>().text = string.Empty;
         village.GetComponent<Text>().DOText("Select Crops!", 1).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
         {
             backbtn.GetComponent<Button>().onClick.AddListener(BackToVillageSelection);
            levelselection.SetActive(false);
         });
    }

    public void WheatSelectd()
    {
        Debug.Log("Wheat Selected");
        levelselection.SetActive(false);
        gameplay.GetComponent<Text>().text = string.Empty;
        gameplay.GetComponent<Text>().DOText("Follow Yellow Pointer", 1).SetEase(Ease.Linear).SetDelay(1f);
        attach.onClick.AddListener(OnPickUp);
        // levelmanager.village indexes trigger1, trigger2 and harvester, so it must be a valid
        // index in each array.
        trigger1[levelmanager.village].SetActive(true);
        // Starts the CheckTimer loop, which runs for as long as this component keeps invoking.
        Invoke("CheckTimer", 1);
    }

    public void CheckTimer()
    {
        // The loop schedules itself again every second whatever the result. If nothing else
        // changes timer and it starts at 0, the warning is typed at 0, 1 and 2, and after that the
        // loop only keeps polling.
        if (levelmanager.timer <= 2)
        {
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("Watchout for the Time!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
            levelmanager.timer++;
        }
        Invoke("CheckTimer", 1);
    }

    public void PickUp()
    {
        gameplay.text = string.Empty;
        gameplay.GetComponent<Text>().DOText("Hook up the pointed machine from behind", 1).SetEase(Ease.Linear).SetDelay(0.1f);
        activator.gameObject.SetActive(false);
        trigger2[levelmanager.village].SetActive(true);
    }

    public void OnPickUp()
    {
        gameplay.text = string.Empty;
        gameplay.GetComponent<Text>().DOText("Follow Yellow Pointer", 1).SetEase(Ease.Linear).SetDelay(0.1f);
        attach.onClick.RemoveListener(OnPickUp);
    }

    public void StartWork()
    {
        // The activator prompt and arrow appear only while the toggle is off.
        if (activator.isOn == false)
        {
            activatorarrow.SetActive(true);
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("Now tap on the pointed Activator", 1).SetEase(Ease.Linear).SetDelay(0.1f);
        }
    }

    public void OnActivateMachine()
    {
        // Only values 1, 2 and 3 start a check loop; any other value does nothing.
        switch (process)
        {
            case 1:
                Debug.Log("Plowing");
                gameplay.text = string.Empty;
                gameplay.GetComponent<Text>().DOText("Red bar is showing plowing progress!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
                activatorarrow.SetActive(false);
                Invoke("CheckPlowing", 1);
                    break;
            case 2:
                Debug.Log("Seeding");
                gameplay.text = string.Empty;
                gameplay.GetComponent<Text>().DOText("Red bar is showing seeding progress!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
                activatorarrow.SetActive(false);
                Invoke("CheckSeeding", 1);
                break;
            case 3:
                Debug.Log("Watering");
                gameplay.text = string.Empty;
                gameplay.GetComponent<Text>().DOText("Red bar is showing progress of watering!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
                activatorarrow.SetActive(false);
                Invoke("CheckWatering", 1);
                break;
        }
    }

    public void CheckPlowing()
    {
        // The loop ends once plowingqauds falls to gamemanager.check or below. After that, the
        // next attach click runs DropingPlower.
        if (gamemanager.plowingqauds <= gamemanager.check)
        {
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("Plowing Completed. Now drop the machine in high lighted area!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
            attach.onClick.AddListener(DropingPlower);
        }
        else
        {
            Invoke("CheckPlowing", 1);
        }
        
    }
    public void DropingPlower()
    {
        // Turns the first trigger back on for the drop, then hands the attach button to
        // PickUpSeeder, so the next click leads on to seeding.
        trigger1[levelmanager.village].SetActive(true);
        attach.onClick.RemoveListener(DropingPlower);
        attach.onClick.AddListener(PickUpSeeder);
    }

    public void PickUpSeeder()
    {
        gameplay.GetComponent<Text>().DOText("Go to the field and seed!", 1).SetEase(Ease.Linear);
        attach.onClick.RemoveListener(PickUpSeeder);
    }

    public void CheckSeeding()
    {
        // The same pattern as CheckPlowing, using the plants counter against gamemanager.check.
        if ( gamemanager.plants <= gamemanager.check)
        {
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("Seeding completed. Now drop this machine and pick watering machine!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
            attach.onClick.AddListener(DropSeeder);
        }
        else
        {
            Invoke("CheckSeeding", 1);
        }
        
    }

    public void DropSeeder()
    {
        // Turns trigger1 back on and chains the attach button to PickUpWater, just as
        // DropingPlower does for the plow.
        trigger1[levelmanager.village].SetActive(true);
        attach.onClick.RemoveListener(DropSeeder);
        attach.onClick.AddListener(PickUpWater);
    }

    public void PickUpWater()
    {
        gameplay.GetComponent<Text>().DOText("Now water your plants!", 1).SetEase(Ease.Linear);
        attach.onClick.RemoveListener(PickUpWater);
    }

    public void CheckWatering()
    {
        // Unlike the plowing and seeding checks, this one compares against a fixed 1 and not
        // gamemanager.check.
        if (gamemanager.wpalnts <= 1)
        {
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("field is ready. Let's Harvest!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
            attach.onClick.AddListener(DropWater);
        }
        else
        {
            Invoke("CheckWatering", 1);
        }

        
        
        // This runs on every call, including the last one. Each call with timer at 30 or less adds
        // 1 to it, so the warning stops after timer passes 30.
        if (levelmanager.timer <= 30)
        {
            gameplay.GetComponent<Text>().DOText("Watchout for the Time!", 1).SetEase(Ease.Linear);
            levelmanager.timer++;
        }
        
    }

    public void DropWater()
    {
        attach.onClick.RemoveListener(DropWater);
        gameplay.text = string.Empty;
        gameplay.GetComponent<Text>().DOText("Now park the tractor!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
        // Begins polling for the player to take control of the harvester.
        CheckHarvesterInControl();
    }


    public void CheckHarvesterInControl()
    {
        // The harvester counts as in control when the RCC camera's _playerCar is this village's
        // harvester transform; until then the check repeats every 0.5 seconds.
        if (camera._playerCar == harvester[levelmanager.village].transform)
        {
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("Go to the field and harvest!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
            CheckHarvesting();
        }
        else
        {
            Invoke("CheckHarvesterInControl", 0.5f);
        }
    }

    public void CheckHarvesting()
    {
        // Harvesting is done when cplants reaches 0 or below. The final prompt comes 2 seconds
        // later.
        if (gamemanager.cplants <= 0)
        {
            gameplay.text = string.Empty;
            gameplay.GetComponent<Text>().DOText("Harvesting Completed!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
            Invoke("HarvesterParked", 2);
        }
        else
        {
            Invoke("CheckHarvesting", 0.5f);
        }
    }

    public void HarvesterParked()
    {
        gameplay.text = string.Empty;
        gameplay.GetComponent<Text>().DOText("Now park the Harvester!", 1).SetEase(Ease.Linear).SetDelay(0.1f);
        // Storing this flag makes Start turn on exit and pause on later runs.
        PlayerPrefs.SetInt("tutorial", 1);
        ZalrefenSdk.Instance.LogScreen("Tutorial Compeleted");
        gs.UnlockAchievement("YOUR_TUTORIAL_ACHIEVEMENT_ID");
    }

    public void Loading()
    {
        gamemanager.loading.SetActive(true);
    }
}
