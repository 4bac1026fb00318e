/*
 * Unity component with a single public method that logs a message and asks the native Android
 * utility to open a store page for another app.
 */
using UnityEngine;

public class FlippyHillsPageOpener : MonoBehaviour
{
    //-------------------------------
    // Public methods
    //-------------------------------
    public void OpenFlippyHillsPage()
    {
        Debug.Log("opening");
        AndroidNativeUtility.OpenAppRatingPage("https://play.google.com/store/apps/details?id=com.example.partnergame&hl");
    }
}
