// Stand-in for the ZalrefenSdk ad and analytics service: events are printed and ads end at once.
using UnityEngine;
using UnityEngine.Events;

public class ZalrefenSdk : MonoBehaviour
{
    public static ZalrefenSdk Instance;
    public bool rewardedAvailable = true;
    public UnityEvent onInterstitial = new UnityEvent();
    public UnityEvent onRewardDone = new UnityEvent();
    public UnityEvent onRewardFailed = new UnityEvent();

    private void Awake()
    {
        Instance = this;
    }

    public void HideBanner()
    {
        Debug.Log("Ad: banner hidden");
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Event: " + category + " / " + action + " / " + label + " / " + value);
    }

    public void LogScreen(string name)
    {
        Debug.Log("Screen: " + name);
    }

    public string MoreFunURL()
    {
        return "market://search?q=pub:" + Application.companyName;
    }

    public string RateUsURL()
    {
        return "market://details?id=" + Application.identifier;
    }

    public bool isUnityRewardedAvailable()
    {
        return rewardedAvailable;
    }

    public void ShowSequence(int i)
    {
        if (i == 0)
        {
            Debug.Log("Ad: interstitial shown");
            onInterstitial.Invoke();
        }
        else if (i == 1)
        {
            Debug.Log("Ad: rewarded video " + (rewardedAvailable ? "watched" : "not available"));
            if (rewardedAvailable) onRewardDone.Invoke();
            else onRewardFailed.Invoke();
        }
    }
}
