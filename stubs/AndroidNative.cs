// Stand-in for the Android Native plugin (a third-party Unity asset): the rating page is printed,
// not opened; the dialog is printed and waits for the person's answer, which the host passes on
// as the message Answer (PROCEED or DECLINE) to the GameObject "AndroidDialog".
using System;
using UnityEngine;

public enum AndroidDialogResult
{
    PROCEED,
    DECLINE
}

public static class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url)
    {
        // This only logs the link; the plugin opens the rating page.
        Debug.Log("[AndroidNativeUtility] open " + url);
    }
}

public class AndroidDialog : MonoBehaviour
{
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidDialog Create(string title, string message)
    {
        Debug.Log("[AndroidDialog] " + title + ": " + message);
        return new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
    }

    private void Answer(AndroidDialogResult result)
    {
        Destroy(gameObject);
        if (ActionComplete != null)
        {
            ActionComplete(result);
        }
    }
}
