/*
 * Forwards local-notification requests from Unity to static methods of an Android activity class
 * through Unity's Java bridge, and does nothing on other platforms. Notify schedules a
 * notification and CancelNotification removes one, with the int id linking the two calls.
 */
using UnityEngine;

public class LocalNotifier : MonoBehaviour {
    /// <summary>
    /// The Java class whose static ShowNotification and CancelNotification methods receive these
    /// calls.
    /// </summary>
    private const string JAVA_CLASS_NAME = "com.brivilia.procricket_android.MainActivity";
    private const string UNITY_CLASS_NAME = "com.unity3d.player.UnityPlayer";
    private const string UNITY_ACTIVITY = "currentActivity";

    /// <summary>
    /// All five arguments go unchanged to the Java method, so their meaning is set on the Java
    /// side.
    /// </summary>
    public static void Notify (int id, string iconName, string title, string message, long delay) {
        if (Application.platform == RuntimePlatform.Android) {
            using (AndroidJavaClass jc = new AndroidJavaClass(UNITY_CLASS_NAME))
            {
                if (jc != null)
                {
                    jc.GetStatic<AndroidJavaObject>(UNITY_ACTIVITY);
                }
            }

            // The using block releases the Java class reference once the call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass(JAVA_CLASS_NAME))
            {

                if (jc != null)
                {
                    jc.CallStatic("ShowNotification", id, iconName, title, message, delay);
                }
            }
        }
    }
    public static void CancelNotification (int id) {
        if (Application.platform == RuntimePlatform.Android) {
            using (AndroidJavaClass jc = new AndroidJavaClass(UNITY_CLASS_NAME))
            {
                if (jc != null)
                {
                    jc.GetStatic<AndroidJavaObject>(UNITY_ACTIVITY);
                }
            }
            using (AndroidJavaClass jc = new AndroidJavaClass(JAVA_CLASS_NAME))
            {
                if (jc != null)
                {
                    // Only the id is passed, so it must match the id given to Notify.
                    jc.CallStatic("CancelNotification", id);
                }
            }
        }
    }
}
