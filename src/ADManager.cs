/*
 * Runs one persistent ad manager that forwards banner, interstitial, rewarded-video, toast and
 * exit requests to static methods of the Java class named by calssl. Start asks the Android
 * activity for the ad strategy (ggtype), sets the interstitial cooldown from it, finds the test UI
 * children, shows the logo for CN builds and requests the first banner. Update then re-requests
 * the banner every 15 seconds, fires automatic interstitials outside CN and runs the setTimeOut
 * timers. Each showVideo overload stores the callbacks that the public onVideo* methods report to.
 * ggtype 0 or the PlayerPrefs key pay_noad set to 1 skips ads, and videos then count as completed
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Pending setTimeOut callbacks mapped to the seconds they have left. Update counts them down
    /// on unscaled time, so a timeScale of 0 does not stall them.
    /// </summary>
    private Dictionary<Action, float> times = new Dictionary<Action, float>();
    [Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
    public bool cleanData = false;
    [Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype = 0;
    [HideInInspector]
    public int startAdtime = 0;
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";
    [Tooltip("国家地区，cn：国内，en：海外")]
    public gnhw Locale_area;
    [HideInInspector]
    public bool isGuoNei = false;
    public enum gnhw
    {
        EN,
        CN
    }

    [Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds = true;
    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;
    /// <summary>
    /// Seconds between the banner re-requests made in Update.
    /// </summary>
    float bannertimejg = 15;
    float inserttime = 60;
    //-------------------------------------
    public static ADManager _instance;
    Action action;
    Action falsecb;
    /// <summary>
    /// Seconds left before showInsert may call Java again. insertTimeLimit is the value it is reset
    /// to after each shown interstitial.
    /// </summary>
    float insertTimeCount = 0;
    int insertTimeLimit = 0;
    GameObject logoimg;
    float bjgcount = 0;
    float insertcount = 0;
    GameObject insertobj;
    GameObject banerobj;
    GameObject videoobj;
    GameObject entergameCenter;
    private Action acbb;
    float timet;
    Action evgcsuccb;
    ADCallback adcallback;
    int ADIndex = 0;
    Action exitcb;
    int lianxfailedtime = 0;
    // Use this for initialization
    void Awake()
    {
        print("===awake==");
        // Only the first instance keeps _instance. With cleanData set, that instance wipes all
        // PlayerPrefs, including pay_noad, on every launch.
        if (_instance == null)
        {
            _instance = this;
            if (cleanData)
            {
                PlayerPrefs.DeleteAll();
            }
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        if (Locale_area == gnhw.EN)
        {
            isGuoNei = false;
        }
        else if (Locale_area == gnhw.CN)
        {
            isGuoNei = true;
        }


    }
    void Start()
    {
        print("===Start==");
        // This must run after Awake has set isGuoNei, because getGGType overrides the strategy to
        // 3 for non-CN builds.
        ggtype = getGGType();
        // Interstitial cooldown per strategy: 1 gives 60 s, 2 gives 20 s and 3 gives 1 s. Any
        // other value leaves it at 0, which means no cooldown.
        if (ggtype == 1)
        {
            insertTimeLimit = 60;
        }
        else if (ggtype == 2)
        {
            insertTimeLimit = 20;
        }
        else if (ggtype == 3)
        {
            insertTimeLimit = 1;
        }
        // These child paths must exist under this object. Otherwise Find returns null and reading
        // .gameObject throws.
        logoimg = transform.Find("Canvas").Find("Image").gameObject;
        insertobj = transform.Find("Canvas").Find("ADTest").Find("InsertTest").gameObject;
        banerobj = transform.Find("Canvas").Find("ADTest").Find("bannerTest").gameObject;
        videoobj = transform.Find("Canvas").Find("ADTest").Find("videoTest").gameObject;
        entergameCenter = transform.Find("Canvas").Find("ADTest").Find("gameCenterDialog").gameObject;
        float t = banerobj.GetComponent<RectTransform>().rect.height;

        // Lifts the banner test object to half its rect height, so a 100-unit tall banner gets y =
        // 50.
        banerobj.transform.position = new Vector3(banerobj.transform.position.x, 0 + t / 2, banerobj.transform.position.z);
        if (isGuoNei)
        {
            logoimg.SetActive(true);
            // The CN logo stays up for 2.5 seconds before logo hides it.
            Invoke("logo", 2.5f);
        }
        else
        {
            logoimg.SetActive(false);
        }
        showBanner();

    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if an equal delegate is still pending.
    /// </summary>
    public void setTimeOut(Action acb, float time)
    {
        times.Add(acb, time);
    }

    void logo()
    {
        logoimg.SetActive(false);
    }
    // Update is called once per frame

    void Update()
    {

        // The cooldown only counts down while positive, so it settles just below or at 0.
        if (insertTimeCount > 0)
        {
            insertTimeCount -= Time.unscaledDeltaTime;
        }
        bjgcount += Time.unscaledDeltaTime;
        if (bjgcount >= bannertimejg)
        {
            bjgcount = 0;
            showBanner();
        }
        // Automatic interstitials run only outside CN, attempting one every hasInsert_Seconds_time
        // seconds (30 by default). Each attempt still goes through all of showInsert's checks.
        if (!isGuoNei)
        {
            if (hasInsert_Seconds)
            {
                insertcount += Time.unscaledDeltaTime;
                if (insertcount >= hasInsert_Seconds_time)
                {
                    insertcount = 0;
                    showInsert();
                }
            }
        }

        // The keys are copied first because writing through the indexer or removing entries would
        // invalidate an enumerator over times.Keys.
        List<Action> keys = new List<Action>(times.Keys);
        for (int i = 0; i < times.Count; i++)
        {
            Action key = keys[i];
            times[key] = times[key] - Time.unscaledDeltaTime;
            if (times[keys[i]] <= 0)
            {
                // The callback runs before its entry is removed.
                keys[i]();
                times.Remove(keys[i]);
            }
        }


    }

    public void enterVivoGameCenter(System.Action succcb)
    {
        // The stored callback runs later, when enterVivoGameCenterSucccess is invoked.
        evgcsuccb = succcb;
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("enterVivoGameCenter");
    }
    public void enterVivoGameCenterSucccess()
    {
        if (evgcsuccb != null)
            evgcsuccb();
    }

    /// <summary>
    /// The checks run in order: paid no-ad, then ggtype 0, then cooldown. A passing call restarts
    /// the cooldown before calling Java. For example, with ggtype 2 a call at 0 s shows an ad,
    /// while a call at 10 s prints about 10 seconds remaining and returns.
    /// </summary>
    public void showInsert()
    {

        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }

        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }


        if (insertTimeCount > 0)
        {
            print("==插屏间隔未到==" + insertTimeCount);
            return;
        }
        insertTimeCount = insertTimeLimit;
        print("==showInsert==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showInsert");

    }

    /// <summary>
    /// No cooldown applies here. Update calls this every bannertimejg seconds in addition to the
    /// call from Start.
    /// </summary>
    public void showBanner()
    {
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }
        print("==showBanner==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showBanner");
    }

    /// <summary>
    /// Clears the delegate callbacks so that results reach only adc, tagged with index. With ggtype
    /// 0 or paid no-ad, the reward is granted immediately without showing a video.
    /// </summary>
    public void showVideo(ADCallback adc, int index)
    {
        action = null;
        falsecb = null;
        print("==showVideo==");
        ADIndex = index;
        adcallback = adc;
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }

        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");

    }


    public void yizc()
    {
        print("==yszc==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        // Calls the Java static method "yszc", whatever this C# method is named.
        jc.CallStatic("yszc");
    }
    public void more()
    {
        print("==more==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("more");
    }

    /// <summary>
    /// This overload uses plain delegates; the callback kept from an earlier ADCallback call is
    /// cleared, so only this request's delegates receive its events.
    /// </summary>
    public void showVideo(Action action1, Action falsecb = null)
    {
        action = action1;
        this.falsecb = falsecb;
        adcallback = null;
        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        print("==showVideo==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");
    }

    public void unityExitGame()
    {
        print("==unityExitGame==");
        // Runs whichever exit callback reigstExitCb stored last, and does nothing if none was
        // registered.
        if (exitcb != null)
        {
            exitcb();
        }
    }

    public void reigstExitCb(Action ecb)
    {
        exitcb = ecb;
    }
    /// <summary>
    /// Tries an interstitial first, subject to all of showInsert's checks, and then asks Java to
    /// exit.
    /// </summary>
    public void exitGame()
    {
        showInsert();

        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("exitGame");
    }
    ///0 test ;1微品 ; 2 爱奇艺 ; 3.国外
    public int getGGType()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ggtype = jo.Call<int>("getGGtype");
            }
        }
        if (!isGuoNei)
        {
            ggtype = 3;
        }
        print("==ggtype==" + ggtype);
        return ggtype;
    }

    public void androidToast(string str)
    {
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("androidToast", str);
    }
    //包括奖励溶侨走的以及关闭主动关闭广告  有奖励
    public void onVideoComplete()
    {
        if (GameObject.Find("ADManager") == null)
        {
            print("ADManager");
            return;
        }
        print("==onVideoComplete==");
        if (action != null)
        {
            action();
        }
        else if (adcallback != null)
        {
            adcallback.onVideoComplete(ADIndex);
        }
        if (isGuoNei)
        {
            androidToast("成功获得奖励");
        }
        else
        {
            androidToast("Reward for success");
        }
    }
    //视频播放失败回调  无奖励
    public void onVideoFailed()
    {
        print("==onVideoFailed==");
        if (adcallback != null)
        {
            adcallback.onVideoFailed(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb.Invoke();
        }
        if (isGuoNei)
        {
            androidToast("暂时无广告");
        }
        else
        {
            androidToast("No advertising for the time being");
        }

    }
    //视频播放关闭广告回调  无奖励
    public void onVideoClose()
    {
        print("==onVideoClose==");
        if (adcallback != null)
        {
            adcallback.onVideoClose(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb.Invoke();
        }
        if (isGuoNei)
        {
            androidToast("未观看完整视频无法获得奖励");
        }
        else
        {
            androidToast("No reward for not watching full video");
        }


    }
    /// <summary>
    /// Only an ADCallback hears about the show. Callers of the Action overload get the toast alone.
    /// </summary>
    public void onVideoShow()
    {
        print("==onVideoShow==");

        if (adcallback != null)
        {
            adcallback.onVideoShow(ADIndex);
        }
        if (isGuoNei)
        {

            androidToast("观看完整视频可获得奖励");
        }
        else
        {
            androidToast("Watch the full video for a reward");
        }
    }
}
