/*
 * Bridges ad requests to static Java methods on the Android UnityPlayer class and sends results
 * back to a single delegate. The manager is a lazily created singleton that survives scene loads.
 * An ad type crosses to Java as its int value, and Java reports back through OnAdsCompleted or
 * OnAdsRejected with that value as a string. SetCallback must run before any ad is shown, because
 * the ShowAds failure path and both report methods invoke the stored delegate directly.
 * ShowMessageBox separately holds a one-shot action that runs only when its dialog is confirmed.
 */
using UnityEngine;
using System;

public class MyAdsManager : MonoBehaviour
{
    /// <summary>
    /// Receives the ad type and whether the ad finished (true) or was rejected or failed (false); a
    /// later SetCallback replaces it.
    /// </summary>
    private Action<eMyAdsTypes, bool> callback;

    private static MyAdsManager instance;

    /// <summary>
    /// On first access this creates a GameObject carrying the component, and DontDestroyOnLoad
    /// keeps it alive across scene changes.
    /// </summary>
    public static MyAdsManager Instance
    {
        get
        {
            if (null == instance)
            {
                GameObject go = new GameObject("MyAdsManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MyAdsManager>();
            }

            return instance;
        }
    }

    public void SetCallback(Action<eMyAdsTypes, bool> val)
    {
        this.callback = val;
    }

    public void ShowAds(eMyAdsTypes adsType)
    {
        try
        {
            Debug.Log("####################ShowAds, adsType: " + adsType);
            using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                ajc.CallStatic("showAds", new object[] { (int)adsType });
            }
        }
        catch (Exception ex)
        {
            Debug.Log("#####: " + ex.Message);
            this.callback(adsType, false);
        }
    }

    public void HideAds(eMyAdsTypes adsType)
    {
        Debug.Log("####################HideAds, adsType: " + adsType);
        // Unlike the other bridge calls this one has no try/catch, so a failing Java call throws
        // to the caller.
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            ajc.CallStatic("hideAds", new object[] { (int)adsType });
        }
    }

    public bool IsAdsAvailable(eMyAdsTypes adsType)
    {
        try
        {
            using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return ajc.CallStatic<bool>("isAdsAvailable", new object[] { (int)adsType });
            }
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    public bool RequestAds(eMyAdsTypes adsType)
    {
        try
        {
            using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return ajc.CallStatic<bool>("requestAds", new object[] { (int)adsType });
            }
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    //===============================================
    // 供安卓回调用，分别对应广告播放过的回调与广告未
    // 完全播放及错误
    //===============================================
    public void OnAdsCompleted(string adsType)
    {
        int type = -1;

        // Non-numeric input is dropped silently; "1", for example, becomes INTERSTIAL and is
        // reported as completed.
        if (!int.TryParse(adsType, out type))
        {
            return;
        }

        this.callback((eMyAdsTypes)type, true);
    }

    public void OnAdsRejected(string adsType)
    {
        int type = -1;
        if (!int.TryParse(adsType, out type))
        {
            return;
        }

        this.callback((eMyAdsTypes)type, false);
    }

    public Action dialogAc;

    /// <summary>
    /// Each call replaces any earlier pending action, even if its dialog was never confirmed.
    /// </summary>
    public void ShowMessageBox(string message, Action ac)
    {
        this.dialogAc = ac;
        var fb = AndroidDialog.Create("奖励", message);
        fb.ActionComplete += OnAndroidDialogResult;
    }

    public void OnAndroidDialogResult(AndroidDialogResult r)
    {
        Debug.Log("###: " + r);
        // Only PROCEED runs the action, and clearing it afterwards keeps a repeated result from
        // running it twice; any other result leaves it pending.
        if (r == AndroidDialogResult.PROCEED)
        {
            if (null != this.dialogAc)
            {
                this.dialogAc();
                this.dialogAc = null;
            }
        }
    }
}
