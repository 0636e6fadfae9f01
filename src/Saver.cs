using System;
using UnityEngine;

public static class Saver
{
    // to save and read progress game, and inGameShop
    public static int GetProgress()
    {
        return PlayerPrefs.GetInt("S_GameProgress");
    }

    public static void SetProgress(int index)
    {
        PlayerPrefs.SetInt("S_GameProgress", index);
    }

    public static int GetEasyProgress()
    {
        return PlayerPrefs.GetInt("S_EasyProgress");
    }

    public static void SetEasyProgress(int index)
    {
        PlayerPrefs.SetInt("S_EasyProgress", index);
    }

    public static float GetLevelCompleteTime(int levelID)
    {
        return PlayerPrefs.GetFloat("timerLevel" + levelID, 0);
    }

    public static void SetLevelCompleteTime(int levelID, float time)
    {
        PlayerPrefs.SetFloat("timerLevel" + levelID, time);
    }

    public static float GetLevelCompleteTimeToEasy(int levelID)
    {
        return PlayerPrefs.GetFloat("timerLevelToEasy" + levelID, 0);
    }

    public static void SetLevelCompleteTimeToEasy(int levelID, float time)
    {
        PlayerPrefs.SetFloat("timerLevelToEasy" + levelID, time);
    }

    public static bool GetLevelCup(int levelID)
    {
        if (PlayerPrefs.GetInt("cupLevel" + levelID, 0) == 0)
            return false;
        return true;
    }

    public static void SetLevelCup(int levelID)
    {
        PlayerPrefs.SetInt("cupLevel" + levelID, 1);
    }

    public static bool GetLevelCupToEasy(int levelID)
    {
        if (PlayerPrefs.GetInt("cupLevelToEasy" + levelID, 0) == 0)
            return false;
        return true;
    }

    public static void SetLevelCupToEasy(int levelID)
    {
        PlayerPrefs.SetInt("cupLevelToEasy" + levelID, 1);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("S_Coins");
    }

    public static void SetCoin(int num)
    {
        PlayerPrefs.SetInt("S_Coins", num);
    }

    public static int GetGem()
    {
        return PlayerPrefs.GetInt("S_Gems");
    }

    public static void SetGem(int num)
    {
        PlayerPrefs.SetInt("S_Gems", num);
    }

    //----------------------------------------------
     
     //Save Current CarId  
    public static int GetCurrentCarID()
    {
        return PlayerPrefs.GetInt("CurrentCarID");
    }

    public static void SetCurrentCarID(int num)
    {
        PlayerPrefs.SetInt("CurrentCarID", num);
    }

    //save skin
    public static bool GetCarOwn(int carID)
    {
        if (PlayerPrefs.GetInt("CarOwn" + carID, 0) == 0)
            return false;
        return true;
    }
    public static void SetCarOwn(int carID)
    {
        PlayerPrefs.SetInt("CarOwn" + carID, 1);
    }
    //复活的次数
    public static bool GetIsResurrection()
    {
        if (PlayerPrefs.GetInt("IsResurrection", 0) == 0)
        {
            return true;
        }
        return false;
    }

    public static void SetIsResurrection(int num)
    {
        PlayerPrefs.SetInt("IsResurrection", num);
    }

    public static int GetVideoNum()
    {
        return PlayerPrefs.GetInt("VideoNum", 0);
    }
    public static void SetVideoNum(int num)
    {
        PlayerPrefs.SetInt("VideoNum", num);
    }

    public static bool GetSwitchOfEffectSound()
    {
        if (PlayerPrefs.GetInt("SwitchOfEffectSound", 1) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static void SetSwitchOfEffectSound(int num)
    {
        PlayerPrefs.SetInt("SwitchOfEffectSound", num);
    }

    public static bool GetSwitchOfBgSound()
    {
        if (PlayerPrefs.GetInt("SwitchOfBgSound", 1) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static void SetSwitchOfBgSound(int num)
    {
        PlayerPrefs.SetInt("SwitchOfBgSound", num);
    }

    //Honor progress
    public static bool GetTaskIsGetOk(int id)
    {
        if (PlayerPrefs.GetInt("Task" + id, 0) == 0)
            return false;
        return true;
    }
    public static void SetTaskIsGetOk(int id, int isGet)
    {
        PlayerPrefs.SetInt("Task" + id, isGet);
    }

    public static int GetDailyMissionProgress()
    {
        return PlayerPrefs.GetInt("DailyMissionProgress", 0);
    }
    public static void SetDailyMissionProgress(int num)
    {
        PlayerPrefs.SetInt("DailyMissionProgress", num);
    }

    //这个是每日每个任务的进度

    public static int GetEachTaskProgress(string name)
    {
        return PlayerPrefs.GetInt("EachTaskProgress" + name);
    }
    public static void SetEachTaskProgress(string name, int progress)
    {
        PlayerPrefs.SetInt("EachTaskProgress" + name, progress);
    }

    //Save Honor
    public static bool GetHonor(int honorId)
    {
        if (PlayerPrefs.GetInt("Honor" + honorId, 0) == 0)
            return false;
        return true;
    }
    public static void SetHonor(int honorId)
    {
        PlayerPrefs.SetInt("Honor" + honorId, 1);
    }

    public static string GetGiftCountDown()
    {
        return PlayerPrefs.GetString("GiftCountDown",Consts.initialTime.ToString());
    }
    public static void SetGiftCountDown(string str)
    {
        PlayerPrefs.SetString("GiftCountDown", str);
    }

    //时间格式转换为小时:分钟:秒
    public static string TimeCycle(long time)
    {
        string hour = (time / 3600).ToString();
        string minute = ((time - (time / 3600) * 3600) / 60).ToString();
        string seconds = (time % 60).ToString();
        return string.Format("{0}{1}:{2}{3}:{4}{5}",
            hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0,
            hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)),
            minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0,
            minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)),
            seconds.Length == 2 ? int.Parse(seconds.Substring(0, 1)) : 0,
            seconds.Length == 2 ? int.Parse(seconds.Substring(1, 1)) : int.Parse(seconds.Substring(0, 1)));
    }

    public static string ConvertTimerFromIntToString(float timer)
    {
        string result = "";
        int min = (int)Mathf.Floor(timer / 60);
        int sec = (int)Mathf.Floor(timer % 60);
        int mil = (int)((timer - (int)timer) * 100);
        if (min <= 0)
        {
            result = string.Format("{0:D2}:{1:D1}", sec, mil);
        }
        else
        {
            result = string.Format("{0:D1}:{1:D2}:{2:D1}", min, sec, mil);
        }
        if (timer == 0)
        {
            result = " -- : -- : -- ";
        }
        return result;
    }

    //获得时间戳
    public static string GetUpdateTime()
    {
        return PlayerPrefs.GetString("FixedUndateTime", Consts.initialTime.ToString());
    }

    public static void SetUpdateTime(string time)
    {
        PlayerPrefs.SetString("FixedUndateTime", time);
    }

    public static int GetNowTime()
    {
        return int.Parse(GetTimeStamp());
    }
    //获得时间戳
    public static string GetTimeStamp()
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds).ToString();
    }



    public static int GetSignIn()
    {
        return PlayerPrefs.GetInt("SignIn", 0);
    }

    public static void SetSignIn(int num)
    {
        PlayerPrefs.SetInt("SignIn", num);
    }

    public static bool GetSignIsTime()
    {
        if (PlayerPrefs.GetInt("SignIsTime", 0) == 0)
            return false;
        return true;
    }

    public static void SetSignIsTime(int num)
    {
        PlayerPrefs.SetInt("SignIsTime", num);
    }

    public static bool GetOpenSign()
    {
        if (PlayerPrefs.GetInt("OpenSign", 0) == 0)
            return false;
        return true;
    }

    public static void SetOpenSign(int num)
    {
        PlayerPrefs.SetInt("OpenSign", num);
    }

    public static bool GetCanChallenge()
    {
        if (PlayerPrefs.GetInt("Challenge", 0) == 0)
            return true;
        return false;
    }

    public static void SetCanChallenge(int num)
    {
        PlayerPrefs.SetInt("Challenge", num);
    }

    public static bool GetIsChallenge()
    {
        if (PlayerPrefs.GetInt("IsChallenge", 0) == 0)
            return false;
        return true;
    }

    public static void SetIsChallenge(int num)
    {
        PlayerPrefs.SetInt("IsChallenge", num);
    }

    public static bool GetFirstShare()
    {
        if (PlayerPrefs.GetInt("FirstShare", 0) == 0)
        {
            return true;
        }
        return false;
    }

    public static void SetFirstShare(int num)
    {
        PlayerPrefs.SetInt("FirstShare", num);
    }

    public static bool GetIsClickShare()
    {
        if (PlayerPrefs.GetInt("IsClickShare", 0) == 0)
            return false;
        return true;
    }

    public static void SetIsClickShare(int num)
    {
        PlayerPrefs.SetInt("IsClickShare", num);
    }

    public static bool GetFirstPay(int id)
    {
        if (PlayerPrefs.GetInt("FirstPay" + id, 0) == 0)
            return true;
        return false;
    }

    public static void SetFirstPay(int id, int num)
    {
        PlayerPrefs.SetInt("FirstPay" + id, num);
    }

    public static int GetGiftTime()
    {
        return PlayerPrefs.GetInt("E_OnlineGift", 0);
    }

    public static void SetGiftTime(int num)
    {
        PlayerPrefs.SetInt("E_OnlineGift", num);
    }

    public static int GetVideoTime()
    {
        return PlayerPrefs.GetInt("VideoTime", 0);
    }

    public static void SetVideoTime(int num)
    {
        PlayerPrefs.SetInt("VideoTime", num);
    }



    public static bool GetSoundOpen()
    {
        if (PlayerPrefs.GetInt("SoundSwitch", 3) == 0)
        {
            return false;
        }
        return true;
    }

    public static void SetSoundOpen(int num)
    {
        PlayerPrefs.SetInt("SoundSwitch", num);
    }

    public static bool GetIsComment()
    {
        if (PlayerPrefs.GetInt("IsComment", 0) == 0)
            return false;
        return true;
    }

    public static void SetIsComment(int num)
    {
        PlayerPrefs.SetInt("IsComment", num);
    }

    public static void DoRedeemCode(string key)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("GetRedeemCode", key);
        }
#endif
    }

    public static void GetVersionName()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("GetVersionName");
        }
#endif
    }

    public static void GetChannelName()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("GetChannelName");
        }
#endif
    }

    public static void IsCanPay()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("IsCanPay");
        }
#endif
    }

    public static void DoPay(int price,string productId,string productName,string productDesc)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("DoPay", price, productId, productName,productDesc);
        }
#endif
    }

    public static void IsShowComment()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("IsShowComment");
        }
#endif
    }

    public static void GotoMarket()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("GotoMarket");
        }
#endif
    }

    public static void Share(string url)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("Share", url);
        }
#endif
    }

    public static void ShowBanner(string sAresAdEventStr)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowBanner", sAresAdEventStr);
        }
#endif
    }

    public static void CloseBanner()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("CloseBanner");
        }
#endif
    }

    public static void IsShowAdTip()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("IsShowAdTip");
        }
#endif
    }

    public static void CheckHasAwardAds(string sAresAdEventStr)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("HasAwardAds", sAresAdEventStr);
        }
#endif
    }

    public static void ShowVideo(string sAresAdEventStr)
    {
        Debug.Log("-----------------------show Video    :" + sAresAdEventStr);
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowVideo", sAresAdEventStr);
        }
#endif
    }

    public static void ShowInterstitial(string sAresAdEventStr)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowInterstitial", sAresAdEventStr);
        }
#endif
    }

    public static void SwitchAboutUs()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("SwitchAboutUs");
        }
#endif
    }

    public static void SwitchShare()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("SwitchShare");
        }
#endif
    }

    public static void GetGameLink()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("GetGameLink");
        }
#endif
    }

    public static void StatisticsPay(double money, string productId, int number, double coin)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("StatisticsPay", money, productId, number, coin);
        }
#endif
    }

    public static void StartLevel(string level)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("StartLevel", level);
        }
#endif
    }

    public static void FailLevel(string level)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("FailLevel", level);
        }
#endif
    }

    public static void FinishLevel(string level)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("FinishLevel", level);
        }
#endif
    }

    public static void SkipQQChat()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("SkipQQChat");
        }
#endif
    }

    public static void SetVibrator(int time)
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("SetVibrator", time);
        }
#endif
    }

    public static void GetTime()
    {
#if UNITY_ANDROID
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidtest = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidtest.GetStatic<AndroidJavaObject>("currentActivity").Call("GetTime");
        }
#endif
    }
}
