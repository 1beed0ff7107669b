/*
 * Passes text to other Android apps by building a SEND intent of type text/plain through Unity's
 * Java bridge and starting it from the current Unity activity; ShareText forwards to it.
 */
using UnityEngine;
 
public class Share : MonoBehaviour
{
    private static void StartSendIntent(string text)
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
 
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        // Each setter returns the intent, so that returned wrapper is released at once while the
        // original intent reference stays in use.
        intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND").Dispose();
        intent.Call<AndroidJavaObject>("setType", "text/plain").Dispose();
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text).Dispose();
 
        currentActivity.Call("startActivity", intent);
 
        // The intent, activity and class are Java references held by Unity, so they are released here.
        intent.Dispose();
        currentActivity.Dispose();
        unity.Dispose();
    }
 
    public void ShareText (string text)
    {
        StartSendIntent(text);
    }
}
