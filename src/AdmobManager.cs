using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Singleton that survives scene loads and owns the banner and the shared reward video ad.
/// </summary>
public class AdmobManager : MonoBehaviour {

    #region Admod
    public static AdmobManager instance;

    //Banner Ads
    public BannerView bannerView;
    [SerializeField]
    private string bannerAndroidID;
    [SerializeField]
    private string bannerIosID;

    //Video reward Ads
    RewardBasedVideoAd rewardBasedVideo;
    [SerializeField]
    string videoAndroidId;
    [SerializeField]
    string videoIosId;
    #endregion

    /// <summary>
    /// True means no reward is pending. The rewarded handler clears it, and the closed handler pays
    /// out and sets it back.
    /// </summary>
    bool checkAddCoin = true;

    //---------------------------------------------------------

    private void Awake()
    {
        MakeInstance();
    }

    private void Start()
    {
        //Khoi tao vide reward ads
        InitVideoReward();

        //Khoi tao banner ads
        RequestBanner();
    }


    private void MakeInstance()
    {
        // A copy arriving with a reloaded scene destroys itself, so only the first instance's ads
        // and event hooks remain.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Khoi tao Banner ads
    private void RequestBanner()
    {
        //tao baner Ads
        bannerView = new BannerView(bannerAndroidID, AdSize.Banner, AdPosition.Top);

        //tao request load Ads banner
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    //Show banner
    public void ShowBannerView()
    {
        bannerView.Show();
    }

    //destroy bannerView
    public void DestroyBanerView()
    {
        // This hides the banner without destroying it, so ShowBannerView can bring the same banner
        // back.
        bannerView.Hide();
    }

    //Khoi tao Video reward Ads
    void InitVideoReward()
    {
        //shared intance video reward
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        // Preloads without showing. showAds is true only when ShowVideoAds found no ad ready.
        StartCoroutine(LoadVideoAds(false));

    }

    IEnumerator LoadVideoAds(bool showAds)
    {
        // Loops until an ad is ready, sending a fresh request on each 0.15 s pass.
        while(!rewardBasedVideo.IsLoaded())
        {
            //tao request Ads
            AdRequest request = new AdRequest.Builder().Build();

            //load Ads video reward
            rewardBasedVideo.LoadAd(request, videoAndroidId);

            yield return new WaitForSeconds(.15f);
        }

        if (showAds == true)
            ShowVideoAds();
    }

    //Hien thi Ads video reward
    public void ShowVideoAds()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            StartCoroutine(LoadVideoAds(true));
        }
    }

    //nhan thuong tu video Ads reward
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Only flags the reward. Coins are granted in the closed handler, once the ad is
        // dismissed.
        checkAddCoin = false;
    }

    //Su kien thuong khi video Ads reward bi ngung
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        if (checkAddCoin == false)
        {
            // Pays 500 only when a reward was flagged. Resetting the flag stops a later close
            // without a reward from paying again.
            Database.instance.SetCoin(500);
            checkAddCoin = true;
        }
        else return;
    }

}
