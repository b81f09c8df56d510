/*
 * Runs the main menu. Buttons slide and fade in on staggered DOTween delays. Each button handler
 * plays a click sound, and most then animate the menu out before showing level selection, loading
 * the tutorial or opening the exit dialog; MoreGames and RateUs just open a link. Raycast blocking
 * on the main CanvasGroup is turned off while another panel slides in front and back on when the
 * menu animates in again. The Google panel moves between two heights, tracked by the shared
 * gppanel flag, which the out animation also changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainMenu : MonoBehaviour
{
    public GameObject logo,playbtn, helpbtn, moregamesbtn, rateusbtn, exitbtn, helpscreen, exitscreen,levelselection,loadingscreen,signout,main;
    public GameObject levelLogo,levelback,village1,village2;
    public LevelSelection level;
    public Loading load;

    [Header("Sounds")]
    public AudioSource source;
    public AudioClip click;

    public GameObject settings,GooglePanel;

    public bool gppanel;
    void Start()
    {
        Invoke("MainMenu_In_Animation", 0.5f);
        level.v1.SetActive(false);
        level.v2.SetActive(false);

        int m = Random.Range(0, 2);

        m = 0;
        // Each branch shows one village backdrop and plays the matching menu music: clip 0 goes
        // with v1 and clip 1 with v2.
        if (m == 0)
        {
            level.v1.SetActive(true);
            level.source.clip = level.mainmenu[0];
            level.source.Play();
        }
        else
        {
            level.v2.SetActive(true);
            level.source.clip = level.mainmenu[1];
            level.source.Play();
        }
    }

    //IN ANIMATION
    public void MainMenu_In_Animation()
    {
        // The in animation is also the way back from BackToMain, helpBack and No, so it restores
        // the clicks that PlayBTN and Exit switched off.
        main.GetComponent<CanvasGroup>().blocksRaycasts = true;
        logo.GetComponent<Image>().DOFade(1, 1);
        // Delays step by 0.25 s from 0.25 to 1.25, so the buttons land one after another; with 1 s
        // tweens the exit button settles at 2.25 s.
        playbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(300, 200), 1, false).SetEase(Ease.OutBounce).SetDelay(0.25f);
        helpbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-160, 200), 1, false).SetEase(Ease.OutExpo).SetDelay(0.5f);
        moregamesbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-160, 30), 1, false).SetEase(Ease.OutExpo).SetDelay(0.75f);
        rateusbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-160, -140), 1, false).SetEase(Ease.OutExpo).SetDelay(1f);
        exitbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-160, -310), 1, false).SetEase(Ease.OutExpo).SetDelay(1.25f);
        settings.transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce).SetDelay(1f);
    }

    //OUT ANIMATION
    public void MainMenu_Out_Animation()
    {

        logo.GetComponent<Image>().DOFade(0, 0.5f);
        playbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-300, -200), 1, false).SetDelay(0.125f).SetEase(Ease.InBack);
        helpbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(160, 260), 1, false).SetDelay(0.25f).SetEase(Ease.OutExpo);
        moregamesbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(160, 90), 1, false).SetDelay(0.375f).SetEase(Ease.OutExpo);
        rateusbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(160, -70), 1, false).SetDelay(0.5f).SetEase(Ease.OutExpo);
        exitbtn.GetComponent<RectTransform>().DOAnchorPos(new Vector2(160, -235), 1, false).SetDelay(0.75f).SetEase(Ease.OutExpo);

        settings.transform.DOScale(0, 0.5f).SetEase(Ease.InBounce).SetDelay(0.5f);
        // Setting gppanel to true before calling Settings sends it down the else branch, so the
        // out animation always slides the Google panel to y 100 and leaves gppanel false.
        gppanel = true;
        Settings();
    }
    //BUTTON FUNCTION
    public void PlayBTN()
    {
        play();
        MainMenu_Out_Animation();
        // The level selection panel slides to x 0 after a 0.85 s delay, once the out animation is
        // under way; when it arrives, the logo, back button and both villages come in.
        levelselection.GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f).SetDelay(0.85f).OnComplete(()=> {
            
            levelLogo.GetComponent<RectTransform>().DOAnchorPosY(-120, 0.5f, false);
            levelback.GetComponent<RectTransform>().DOAnchorPosY(120, 0.5f, false);

            village1.GetComponent<Image>().DOFade(1, 0.5f).SetEase(Ease.InFlash);
            village2.GetComponent<Image>().DOFade(1, 0.5f).SetDelay(0.25f).SetEase(Ease.InFlash);
        });


        // Clearing listeners first keeps one BackToMain handler; otherwise every Play press would
        // add another and the back animation would run several times per click.
        levelback.GetComponent<Button>().onClick.RemoveAllListeners();
        levelback.GetComponent<Button>().onClick.AddListener(BackToMain);

        // Stops the main menu buttons from taking clicks while level selection is on screen.
        main.GetComponent<CanvasGroup>().blocksRaycasts = false;

    }
    public void BackToMain()
    {


        play();
        levelLogo.GetComponent<RectTransform>().DOAnchorPosY(120, 0.75f, false);
        levelback.GetComponent<RectTransform>().DOAnchorPosY(-120, 0.5f, false);

        // The steps are chained: village1 fades out over 0.25 s delay plus 0.5 s, then the panel
        // moves off to x -2000, and only then does the menu animate back in.
        village1.GetComponent<Image>().DOFade(0, 0.5f).SetDelay(0.25f).SetEase(Ease.InFlash).OnComplete(()=> {
            levelselection.GetComponent<RectTransform>().DOAnchorPosX(-2000, 0.25f).SetDelay(0.125f).OnComplete(()=> {
                MainMenu_In_Animation();
            });
        });
        village2.GetComponent<Image>().DOFade(0, 0.25f).SetEase(Ease.InFlash);

    }
    public void Help()
    {
        play();
        MainMenu_Out_Animation();
        // Waits 1.5 s so the out animation can play before Loading starts the Tutorial scene.
        Invoke("LoadTutorial",1.5f);
    }
    public void LoadTutorial()
    {
        load.OnClick("Tutorial");
    }
    public void helpBack()
    {
        play();
        helpscreen.GetComponent<RectTransform>().DOAnchorPosY(1500, 0.5f, false).SetEase(Ease.InBack).OnComplete(()=> {
            helpscreen.GetComponent<CanvasGroup>().alpha = 0;
            MainMenu_In_Animation();

        });
    }
    public void MoreGames()
    {
        play();
        Application.OpenURL(ZalrefenSdk.Instance.MoreFunURL());
    }
    public void RateUs()
    {
        play();
        Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
    }
    public void Exit()
    {
        play();
        MainMenu_Out_Animation();
        // Input stays blocked during the 0.75 s delay plus 0.5 s slide, then is turned back on
        // once the exit screen reaches y 0.
        main.GetComponent<CanvasGroup>().blocksRaycasts = false;
        exitscreen.GetComponent<RectTransform>().DOAnchorPosY(0, 0.5f, false).SetEase(Ease.Linear).SetDelay(0.75f).OnComplete(()=> {
            main.GetComponent<CanvasGroup>().blocksRaycasts = true;

        });
    }
    public void No()
    {
        play();
        exitscreen.GetComponent<RectTransform>().DOAnchorPosY(-1500, 0.5f, false).SetEase(Ease.InBack).OnComplete(()=> {
            MainMenu_In_Animation();
        });
    }
    public void Yes()
    {
        // Disabling the dialog first stops Yes or No from being pressed again during the 0.5 s
        // fade before quitting.
        exitscreen.GetComponent<CanvasGroup>().interactable = false;
        play();
        exitscreen.transform.GetChild(1).GetComponent<Image>().DOFade(1, 0.5f).OnComplete(() =>
        {
            Application.Quit();
        });
    }
    public void play()
    {
        source.PlayOneShot(click);
    }

    public void Settings()
    {
        // Toggle: if gppanel is false, the panel drops to y -50 and the flag becomes true; if it
        // is true, the panel rises to y 100 and the flag becomes false.
        if (!gppanel)
        {
            gppanel = true;
            GooglePanel.GetComponent<RectTransform>().DOAnchorPosY(-50, 0.25f, false);
        }
        else
        {
            GooglePanel.GetComponent<RectTransform>().DOAnchorPosY(100, 0.25f, false);
            gppanel = false;
        }
    }

    public void SignOutShowPanel()
    {
        // The panel is activated before its fade so the tween is visible; SignOutNo deactivates it
        // only after the fade-out completes.
        signout.SetActive(true);
        signout.GetComponent<CanvasGroup>().DOFade(1, 0.25f);
        signout.transform.GetChild(0).DOScale(1.0f, 1f).SetEase(Ease.OutBounce);
    }

    public void SignOutNo()
    {
        signout.transform.GetChild(0).DOScale(0.0f, 1f).SetEase(Ease.InBounce);
        signout.GetComponent<CanvasGroup>().DOFade(0, 0.25f).OnComplete(() => {
            
            signout.SetActive(false);
        });
    }
}
