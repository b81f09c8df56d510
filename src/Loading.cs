/*
 * Shows scene-loading progress on a fill image. When start is set, Start picks Gameplay, or, if
 * the tutorial flag is not 1, wipes every saved pref and picks Tutorial. It then loads that scene
 * asynchronously with activation held back. _Loading tweens the fill toward the reported progress
 * and calls itself again half a second after each tween, until progress reaches 0.9.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public Image load;
    AsyncOperation async;
    public bool start;
    public string level;

    void Start()
    {

        if (start)
        {
            Time.timeScale = 1f;
            if (PlayerPrefs.GetInt("tutorial") == 1)
                async = SceneManager.LoadSceneAsync("Gameplay");
            else
            {
                PlayerPrefs.DeleteAll();
                async = SceneManager.LoadSceneAsync("Tutorial");
            }
            // Unity holds progress at 0.9 while activation is blocked, which is why _Loading
            // checks for 0.9 rather than 1.
            async.allowSceneActivation = false;
            _Loading();
        }
    }
    public void _Loading()
    {

        if (async.progress >= 0.9f)
        {
            load.DOFillAmount(1f, 1f).OnComplete(() =>
            {
                async.allowSceneActivation = true;
            }).WaitForCompletion();
        }
        else
        {
            load.DOFillAmount(async.progress, 1f).OnComplete(() =>
            {
                Invoke("_Loading", 0.5f);
            }).WaitForCompletion();
        }
    }
    public void OnClick(string level)
    {
        Time.timeScale = 1f;
        load.fillAmount = 0;
        async = SceneManager.LoadSceneAsync(level);
    }
}
