/*
 * Bridges Unity and the Android activity over JNI, kept as one scene-surviving instance. Awake
 * caches the current activity in the static s_jo, which every outgoing call to a named static Java
 * method uses, so Awake must run before any ad, purchase or quit call. Incoming string callbacks
 * set the ad switch or credit gold in PlayerPrefs and refresh the on-screen gold text. Small
 * helpers track calendar days and roll percentage chances.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UIData : MonoBehaviour
{
    //声明单例
    public static UIData _Instance = null;
    //注意！！！  一定要将android-project.jar文件放到Assets/Plugins/Android下才可正常调用
    public static AndroidJavaObject s_jo;
    //编辑器中选择是否开启广告开关：1=开启广告，0=关闭广告   正式出包的时候，将这个默认参数设置为0
    public int Switch;
    private void Awake()
    {
        if (_Instance == null)
        {
            // The first instance survives scene loads; later copies are destroyed so only one
            // receives callbacks.
            DontDestroyOnLoad(this.gameObject);
            _Instance = this;   
        }
        else if (_Instance != this)
        {
            Destroy(this.gameObject);
        }

        // Runs even on a destroyed duplicate, since Destroy is deferred, but the static s_jo means
        // the activity is looked up only once.
        AndroidSingle();//通过jni获取Android中activity对象

        print("awake");
    }

    /// <summary>
    /// 获取安卓中的activity对象  jni对象
    /// </summary>
    public void AndroidSingle()
    {
        //如果没有获取到安卓对象
        if (s_jo == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Reads the static currentActivity field of Unity's Android player class; s_jo stays
            // null if none is returned.
            s_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
            }
            else
            {
                Debug.Log("jni init finish");
            }
        }
    }

    /// <summary>
    /// 展示广告插盘
    /// </summary>
    public void ShowAd()
    {
        Debug.Log("开始调用安卓");
        //Android函数调用Java方法
        s_jo.CallStatic("showAdInGame"); //使用Unity执行安卓里的方法
        Debug.Log("显示广告0");
    }

    /// <summary>
    /// 展示视频广告
    /// </summary>
    public void ShowAdXX()
    {
        Debug.Log("开始调用安卓");
        //Android函数调用Java方法
        s_jo.CallStatic("showVideoInGame"); //使用Unity执行安卓里的方法
        Debug.Log("显示广告1");
    }
    public void ShowAdZS()
    {
        Debug.Log("开始调用安卓");
        //Android函数调用Java方法
        s_jo.CallStatic("exitGame", "2");
        Debug.Log("显示广告2");
    }

    //展示广告Banner
    public void ShowAdBN()
    {
        Debug.Log("开始调用安卓");
        //Android函数调用Java方法
        if (s_jo != null)
        {
            // Banner show and hide skip the call when no activity was obtained.
            s_jo.CallStatic("showBannerInGame"); //使用Unity执行安卓里的方法
        }
        Debug.Log("显示广告3");
    }
    //隐藏广告Banner
    public void hideAdBN()
    {
        Debug.Log("开始调用安卓");
        //Android函数调用Java方法
        if (s_jo != null)
        {
            s_jo.CallStatic("hideBannerInGame"); //使用Unity执行安卓里的方法
        }
        Debug.Log("显示广告4");
    }
    
    

    /// <summary>
    /// java调用unity
    /// </summary>
    /// <param name="b"></param>
    public void SwitchPay(string b)
    {

        // Parses the digit string sent from Java, so "1" turns ads on and "0" turns them off.
        Switch = int.Parse(b);
        Debug.Log("==========java调用Unity+++++++++==call set ad switchUnity" + b);
    }

    /// <summary>
    /// unity调用java
    /// </summary>
    public void UnityStar()
    {
        s_jo.CallStatic("JavaStar");
        Debug.Log("==========调用java+++++++++==JavaStar");
    }
    /// <summary>
    /// 发起购买
    /// </summary>
    public void buyshow(string pid)
    {
        s_jo.CallStatic("startbuy", pid);
        
    }
    //判断是否是新的一天
    public static bool isNewDay()
    {
        // AllDay holds every day seen, as '/'-separated long date strings; an empty history
        // becomes "/" plus today's date, and a second call on the same day finds it and returns
        // false.
        if (!PlayerPrefs.GetString("AllDay").Contains(System.DateTime.Now.ToLongDateString()))
        {
            string curlog_sDate = PlayerPrefs.GetString("AllDay");
            PlayerPrefs.SetString("AllDay", curlog_sDate + '/' + System.DateTime.Now.ToLongDateString());
            return true;
        }
        else
        {
            return false;
        }
    }

    public void QuitGame()
    {
        Debug.Log("开始调用安卓");
        //Android函数调用Java方法
        s_jo.CallStatic("QuitGame"); //使用Unity执行安卓里的方法
        Debug.Log("退出游戏");
    }
    // Update is called once per frame
    void Update()
    {
    }
    public bool Probability(int id)
    {
        // Range with int bounds excludes the maximum, so the roll is 1 to 100; id 30 succeeds on
        // rolls 1 to 30, 30 percent, id 0 never succeeds and 100 always does.
        int jl = UnityEngine.Random.Range(1, 100 + 1);
        if (jl <= id)
        {
            return true;
        }
        else {
            return false;
        }
    }
    public void buysuccess(string pid) {
        
        // An unknown product id changes nothing.
        if (pid == "removeads") {
            
            PlayerPrefs.SetInt("showads", 1);
            GameObject.Find("removeads").SetActive(false);
            hideAdBN();
        } else if (pid == "gold5000") {
            // Gold is credited in PlayerPrefs first, and the label is then set from the stored
            // total.
            PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold")+5000 );
            GameObject.Find("t_gold").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("gold")+"";
        }
        else if (pid == "gold20000")
        {
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 20000);
            GameObject.Find("t_gold").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("gold") + "";
        }
        else if (pid == "gold50000")
        {
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 50000);
            GameObject.Find("t_gold").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("gold") + "";
        }
    }
    public void viewsuccess() {
        // Shows an interstitial, then grants 300 gold for the watched video.
        ShowAd();
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 300);
        GameObject.Find("t_gold").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("gold") + "";
    }
}
