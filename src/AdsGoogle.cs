using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;

public class AdsGoogle : MonoBehaviour {

    //内部插页 关闭回调
    public const int TYPE_CLOSE_INTERS = 1;
    //内部插页 读取失败回调
    public const int TYPE_ERRO_INTERS = 2;
    //横幅id
    string ID_Banner;
    //插页式id
    string ID_Inters;
    //内部横幅 
    BannerView bannerView;
    //内部插页
    InterstitialAd interstitial;
    //横幅是否加载完毕
    bool isBannerLoaded = false;
    //插页是否加载完毕
    bool isIntersReady = false;
    //静态引用
    public static AdsGoogle single;
    /// <summary>
    /// 内部插页式广告状态回调
    /// TYPE_CLOSE_INTERS 关闭
    /// TYPE_ERRO_INTERS 读取插页问题
    /// </summary>
    public static Action<int> OnEvent;
    [SerializeField]
    Text txt;
    //android 横幅Id
    string AndroidBannerID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    //android 插页式广告Id
    string AndroidIntersID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    //ios 横幅Id
    string iOSBannerID = "YOUR_IOS_BANNER_AD_UNIT_ID";
    //ios 插页式Id
    string iOSIntersID = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    //标记插页是否正在加载
    bool isLoadInters = false;
    //显示横幅广告的位置
    public AdPosition AdsPosition;
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        single = this;
    }
    void Start()
    {
#if UNITY_ANDROID 
        ID_Banner = AndroidBannerID;
        ID_Inters = AndroidIntersID;
#else
        ID_Banner = iOSBannerID;
        ID_Inters = iOSIntersID;
#endif
    }

    public void setTest(string str){
        Debuger.Log(str);
    }
    /// <summary>
    /// 请求横幅广告
    /// </summary>
    public void RequestBanner()
    {
        isBannerLoaded = false;
        if (bannerView == null)
        {
            bannerView = new BannerView(ID_Banner, AdSize.Banner, AdsPosition);
            bannerView.AdLoaded += HandleAdLoaded;
            bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            bannerView.AdOpened += HandleAdOpened;
            bannerView.AdClosing += HandleAdClosing;
            bannerView.AdClosed += HandleAdClosed;
            bannerView.AdLeftApplication += HandleAdLeftApplication;
        }
        bannerView.LoadAd(createAdRequest());
    }
    /// <summary>
    ///请求插页
    /// </summary>
    public void LoadInterstitial()
    {
        if (isIntersReady || isLoadInters)
            return;
        isIntersReady = false;
        HideInterstitial();
        isLoadInters = true;
        interstitial = new InterstitialAd(ID_Inters);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        setTest("开始加载");
        interstitial.LoadAd(createAdRequest());
    }

    AdRequest createAdRequest()
    {
        return new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).AddTestDevice("0123456789ABCDEF0123456789ABCDEF").AddKeyword("game").SetGender(Gender.Male).SetBirthday(new DateTime(1985, 1, 1)).TagForChildDirectedTreatment(false).AddExtra("color_bg", "9B30FF").Build();
    }

    /// <summary>
    /// 显示横幅
    /// </summary>
    public void ShowBanner()
    {
        if (bannerView != null)
        {
            setTest("横幅show");
            bannerView.Show();
        }
    }
    /// <summary>
    /// 隐藏横幅
    /// </summary>
    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    /// <summary>
    /// 隐藏插页
    /// </summary>
    public void HideInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.AdLoaded -= HandleInterstitialLoaded;
            interstitial.AdFailedToLoad -= HandleInterstitialFailedToLoad;
            interstitial.AdOpened -= HandleInterstitialOpened;
            interstitial.AdClosing -= HandleInterstitialClosing;
            interstitial.AdClosed -= HandleInterstitialClosed;
            interstitial.AdLeftApplication -= HandleInterstitialLeftApplication;
            interstitial.Destroy();
            interstitial = null;
            setTest("被销毁了");
        }
        isLoadInters = false;
        isIntersReady = false;
    }

    //显示插页
    public bool ShowInterstitial()
    {
        if (interstitial == null)
        {
            LoadInterstitial();
        }
        //是否已经载入插页
        if (interstitial != null && interstitial.IsLoaded())
        {
            //暂时停止声音
            StartCoroutine("stopSound");
            //显示
            interstitial.Show();
            return true;
        }
        else
        {
            setTest("插页广告没有准备好." + interstitial);
            return false;
        }
    }
    /// <summary>
    /// 停止声音
    /// </summary>
    IEnumerator stopSound()
    {
        yield return new WaitForSeconds(0.2f);
        if (SoundManage.single)
        {
            //暂时关闭背景音乐
            SoundManage.single.StopSoundBG(false);
        }
    }

    /// <summary>
    /// 继续播放声音
    /// </summary>
    IEnumerator playSound()
    {
        yield return new WaitForSeconds(0.2f);
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundGoOnBG();
        }
    }

    public bool IsReadyInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
            return true;
        return false;
    }


    #region 横幅回调
    void HandleAdLoaded(object sender, EventArgs args)
    {
        isBannerLoaded = true;
        setTest("横幅加载完毕");
    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        setTest(
            "横幅广告加载失败: " + args.Message);
    }

    void HandleAdOpened(object sender, EventArgs args)
    {
        setTest("横幅广告被打开");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        setTest("横幅广告被关闭");
    }

    void HandleAdClosed(object sender, EventArgs args)
    {
        setTest("横幅广告关闭");
    }

    void HandleAdLeftApplication(object sender, EventArgs args)
    {
        setTest("横幅广告……");
    }
    #endregion

    #region 插页回调
    void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        isIntersReady = true;
        isLoadInters = false;
        setTest("插页广告加载完毕");
    }

    void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isIntersReady = false;
        isLoadInters = false;
        if (OnEvent != null)
        {
            OnEvent(TYPE_ERRO_INTERS);
        }
        setTest("插页广告加载失败: " + args.Message);
    }

    void HandleInterstitialOpened(object sender, EventArgs args)
    {
        isIntersReady = false;
        setTest("插页广告被打开");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        //继续播放声音
        StopCoroutine("stopSound");
        StartCoroutine("playSound");
        isIntersReady = false;
        setTest("插页广告被关闭");
    }

    void HandleInterstitialClosed(object sender, EventArgs args)
    {
       //继续播放声音
        StopCoroutine("stopSound");
        StartCoroutine("playSound");
        isIntersReady = false;
        if (OnEvent != null)
        {
            OnEvent(TYPE_CLOSE_INTERS);
        }
        setTest("插页广告关闭");
    }

    void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        isIntersReady = false;
        setTest("插页广告……");
    }
    #endregion

}
