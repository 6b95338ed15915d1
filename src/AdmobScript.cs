/*
 * Requests interstitial, rewarded video and banner ads through Google Mobile Ads and pays out the
 * reward coins. The object survives scene loads unless its name contains "AdTest". In the reward
 * flow, RequestRewarded subscribes handlers and loads a video, and ShowReward shows it and records
 * the reward date. When the SDK raises OnAdRewarded, the handler only sets Completed. Update then
 * adds 200 coins to the SaveLoad on whichever canvas exists, saves, refreshes the coin display and
 * clears the flag.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using TMPro;

public class AdmobScript : MonoBehaviour
{
    public DateTime LastReShow;
    public InterstitialAd Interstitial;
    public RewardBasedVideoAd RewardVideo;
    public bool IntRequested;
    float TempoEsperaAd;
    public bool Completed;

    public bool ClicouReward;

    void Awake()
    {
        if(!gameObject.name.Contains("AdTest"))
            DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        
    }

    void Update()
    {
        // MenuCanvas is checked first and returns, so if both canvases existed only the menu one
        // would be credited. For example, TempCoin 50 becomes 250 and is saved immediately.
        if(Completed)
        {
            if(GameObject.Find("MenuCanvas"))
            {
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempCoin = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempCoin + 200;
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().SaveFile(0);
                GameObject.Find("MenuCanvas").transform.Find("Coins").GetComponent<TMPro.TextMeshProUGUI>().text = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempCoin.ToString();
                Completed = false;
                return;
            }

            if(GameObject.Find("Canvas"))
            {
                GameObject.Find("Canvas").GetComponent<SaveLoad>().TempCoin = GameObject.Find("Canvas").GetComponent<SaveLoad>().TempCoin + 200;
                GameObject.Find("Canvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(0);
                // On the game canvas, the UI is refreshed through ConfigureUI instead of writing
                // the Coins text directly.
                GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureUI();
                Completed = false;               
                return;
            }
        }
    }

    /// <summary>
    /// Must run before showInterstitialAd, which calls Show on Interstitial without checking it.
    /// </summary>
    public void RequestInterstitial()
    {
        IntRequested = true;
        string adUnitId = "unexpected_platform";
        Interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        Interstitial.LoadAd(request);
    }

    public void showInterstitialAd()
    {
        Interstitial.Show();
    }

    public void RequestRewarded()
    {
        // RewardVideo is assigned only here, so ShowReward depends on this having run first.
        RewardVideo = RewardBasedVideoAd.Instance;
        RewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded; 
        RewardVideo.OnAdStarted += HandleRewardBasedVideoStarted; 
        string adUnitId = "unused";
        MobileAds.Initialize(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        RewardVideo.LoadAd(request, adUnitId);


    }

    public void ShowReward()
    {
        // Does nothing if the video has not loaded yet. The reward date is saved when the video is
        // shown, and the coins arrive later through Completed in Update.
        if(RewardVideo.IsLoaded())
        {
            RewardVideo.Show();
            if(GameObject.Find("Canvas"))
            {
                GameObject.Find("Canvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("Canvas").GetComponent<SaveLoad>().SaveFile(0);
                GameObject.Find("Canvas").GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
            if(GameObject.Find("MenuCanvas"))
            {
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().TempDateLastReward = System.DateTime.Now;
                GameObject.Find("MenuCanvas").GetComponent<SaveLoad>().SaveFile(0);
                GameObject.Find("MenuCanvas").GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
        }
    }

    public  void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("Começou");
    }

    /// <summary>
    /// Only sets the flag; the payout happens in Update on a later frame.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Completed = true;
        print("Completed");
    }

    private void RequestBanner()
    {
        // The BannerView is held only in this local, and is anchored at the bottom of the screen
        // with the standard banner size.
        BannerView banner = new BannerView("unexpected_platform", AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);
    }


}
