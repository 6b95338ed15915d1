using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the "LoadingObject" of each level and of the menu. A script that sets NextLevel and
/// then loads "LoadingScene" takes it along; there it shows the interstitial a goal or the hero's
/// death requested, waits one second, opens NextLevel and is destroyed, so the new scene's own
/// LoadingObject is the only one.
/// </summary>
public class LoadingObject : MonoBehaviour
{
    string Next;
    float TimeLoading;

    /// <summary>
    /// Setting it keeps this object across the coming load. Scenes opened directly (the intro
    /// cinematic, a reload with R) never set it, so this object goes with its scene.
    /// </summary>
    public string NextLevel
    {
        get { return Next; }
        set
        {
            Next = value;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().name == "LoadingScene" && Next != null)
        {
            // The request is cleared as the ad is shown, so it is shown once.
            GameObject Ads = GameObject.Find("AdsObj");
            if (Ads && Ads.GetComponent<AdmobScript>().IntRequested)
            {
                Ads.GetComponent<AdmobScript>().IntRequested = false;
                Ads.GetComponent<AdmobScript>().showInterstitialAd();
            }
            TimeLoading += Time.deltaTime;
            if (TimeLoading > 1)
            {
                SceneManager.LoadScene(Next);
                Destroy(gameObject);
            }
        }
    }
}
