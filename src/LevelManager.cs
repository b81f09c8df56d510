/*
 * Sets up a level's stage and runs its countdown. start picks the field for the current village
 * and level and places the drop area. For process 0–2 it sets the time limit and points the arrow
 * and green marker at the plowing, seeding or watering machine; process 3 starts harvesting
 * instead. TimeFormat is a self-rescheduling one-second Invoke loop that decrements timer, writes
 * it as text, flashes under 30 s and ends the game at zero. The invoke flag prevents a second
 * loop, and GameOverContinue or RewardDone restarts it after a game over.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Per village, the fields are indexed by curLevel and the machines by process stage 0–2.
    /// </summary>
    [Serializable]
    public struct levels
    {
        public GameObject[] Levels;
        public GameObject[] Machines;
    }

    
    public GameObject GreenArrow;

    [HideInInspector] public int curLevel;
    public int process;
    public Text time;
    public int timer;
    public GameManager gamemanager;
    public LookatTarget Arrow;
    public levels[] level;
    public int village;

    public bool invoke;
    public Button btnRewardedAd;
    public ZalrefenGS gs;

    // Use this for initialization
    public void start()
    {
        GreenArrow.SetActive(true);
        gamemanager.plowing = level[village].Levels[curLevel].GetComponent<Plowing>();

        // The drop area is placed at X 32 for village 0 and X 19 for all others. A duration of 0
        // makes the move immediate.
        if (village==0)
        {
            gamemanager.droparea.transform.DOMoveX(32, 0);
        }
        else
        {
            gamemanager.droparea.transform.DOMoveX(19, 0);
        }
        
        // Any process value outside 0–3 skips the timer and machine setup, so timer keeps its
        // previous value.
        switch (process)
        {
            case 0:
                timer = 120;

                Arrow.SetTarget(level[village].Machines[0].transform);
                gamemanager.StarPlowing();
                // The machine's first child receives the green marker position and has its
                // BoxCollider enabled.
                GreenArrow.transform.position = level[village].Machines[0].transform.GetChild(0).transform.position;
                level[village].Machines[0].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;

                break;
            case 1:
                timer = 180;

                Arrow.SetTarget(level[village].Machines[1].transform);
                gamemanager.StartSeeding();
                GreenArrow.transform.position = level[village].Machines[1].transform.GetChild(0).transform.position;
                level[village].Machines[1].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
                break;
            case 2:
                timer = 120;

                Arrow.SetTarget(level[village].Machines[2].transform);
                gamemanager.Watering();
                GreenArrow.transform.position = level[village].Machines[2].transform.GetChild(0).transform.position;
                level[village].Machines[2].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
                break;
            case 3:
                // The harvest stage sets no arrow target and no machine marker.
                timer = 60;
                gamemanager.Harvesting();
                break;
        }

        
        ZalrefenSdk.Instance.HideBanner();
        
        // Only starts when no countdown is running: it cancels pending calls, slides the timer
        // panel in and runs TimeFormat at once.
        if (!invoke)
        {
            CancelInvoke("TimeFormat");
            time.transform.parent.GetComponent<RectTransform>().DOAnchorPos(new Vector2(140, -70), 0.5f);
            Invoke("TimeFormat", 0);
            invoke = true;
        }

        // Level and village are logged one-based.
        ZalrefenSdk.Instance.LogScreen("Level : " + (curLevel+1));
        ZalrefenSdk.Instance.LogScreen("Village : " + (village+1));

    }

    public void PointToDropArea()
    {
        Arrow.SetTarget(gamemanager.droparea.transform);
    }

    public void CarChange()
    {
        gamemanager.carchangearea[village].SetActive(true);
        Arrow.SetTarget(gamemanager.carchangearea[village].transform);
    }

    public void TimeFormat()
    {
        timer--;
        // Example: timer 65 becomes 64, which is 1 minute 4 seconds. The "D" format does not pad,
        // giving "1:4", and the insert at index 2 makes it "1:04". Likewise, 9 seconds becomes
        // "09".
        var t = TimeSpan.FromSeconds(timer);
        if (t.Hours > 0)
        {
            time.text = string.Format("{0:D}:{1:D}:{2:D}",
                t.Hours,
                t.Minutes,
                t.Seconds);
        }
        else if (t.Minutes > 0)
        {
            time.text = string.Format("{0:D}:{1:D}",
                t.Minutes,
                t.Seconds);

            if (t.Seconds < 10)
            {
                time.text = time.text.Insert(2, "0");
            }
        }
        else
        {
            time.text = string.Format("{0:D}",
                t.Seconds);
            if (t.Seconds < 10)
            {
                time.text = time.text.Insert(0, "0");
            }
        }

        // The next tick is scheduled only while time remains and invoke is still set.
        if (timer > 0 && invoke) Invoke("TimeFormat", 1);
        else if (timer <= 0)
        {
            gamemanager.GameOver();
            // Pauses the game at zero. RewardDone sets timeScale back to 1. The reward button is
            // enabled only when a rewarded ad reports that one is available.
            Time.timeScale = 0;
            invoke = false;
            time.text = string.Empty;
            if (ZalrefenSdk.Instance.isUnityRewardedAvailable())
            {
                btnRewardedAd.interactable = true;
                Time.timeScale = 0;
            }
            else
            {
                btnRewardedAd.interactable = false;
            }

        }
        else
        {
            // Reached when time remains but invoke has been cleared. The loop ends, the text is
            // blanked and the panel slides back out.
            time.text = string.Empty;
            time.transform.parent.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-140, 70), 0.5f);
        }


        // Below 30 s, each tick pulses the text to scale 1.5 and red, then back, within the
        // one-second interval. The warning sound starts only if it is not already playing and the
        // loop is active.
        if (timer < 30)
        {
            time.transform.DOScale(1.5f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                time.transform.DOScale(1, 0.5f).SetEase(Ease.Linear);
            }).SetEase(Ease.Linear);

            time.DOColor(Color.red, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                time.DOColor(Color.white, 0.5f).SetEase(Ease.Linear);
            }).SetEase(Ease.Linear);

            if (!GetComponent<AudioSource>().isPlaying && invoke)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }

    public void GameOverContinue()
    {
        gamemanager.gameover.SetActive(false);
        gamemanager.Continue();
        gamemanager.Camera.GetComponent<RCC_Camera>().enabled = true;
        Arrow.gameObject.SetActive(true);
        if (!invoke)
        {
            CancelInvoke("TimeFormat");
            time.transform.parent.GetComponent<RectTransform>().DOAnchorPos(new Vector2(140, -70), 0.5f);
            Invoke("TimeFormat", 0);
            invoke = true;
        }
    }

    public void RewardDone()
    {
        // Adds 180 s to whatever is left; after a game over at 0 that gives 180. Time is unpaused
        // before the countdown restarts.
        timer += 180;
        Time.timeScale = 1;
        GameOverContinue();

        ZalrefenSdk.Instance.LogEvent("Reward Video", "unity ad", "watched", 1);
        gs.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_1");
        gs.IncrementAchievement ("YOUR_ACHIEVEMENT_ID_2");
    }

    public void RewardFail()
    {
        ZalrefenSdk.Instance.LogEvent("Reward Video", "unity ad", "failed", 0);
    }

    public void btnShowReward()
    {
        ZalrefenSdk.Instance.ShowSequence(1);
    }

    public void Activator()
    {
        // Activator and Attached both forward to the AttachedDttached component on the first child
        // of the current village's tractor.
        gamemanager.tractor[village].transform.GetChild(0).GetComponent<AttachedDttached>().Activated();
    }

    public void Attached()
    {
        gamemanager.tractor[village].transform.GetChild(0).GetComponent<AttachedDttached>().Attached();
    }


    /// <summary>
    /// Gives every field of the current village the plowed texture and fills each with ripe,
    /// harvestable crops.
    /// </summary>
    public void Allfields()
    {
        for (var i = 0; i < level[village].Levels.Length; i++)
        {
            level[village].Levels[i].GetComponent<Renderer>().material.SetTexture("_MainTex",
                level[village].Levels[i].GetComponent<Plowing>().plowed);
            level[village].Levels[i].GetComponent<Harvesting>().StartHarvesting();
            
        }
        
    }
}
