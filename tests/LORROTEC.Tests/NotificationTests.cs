using System.Linq;
using UnityEngine;
using Xunit;

public class NotificationTests
{
    [Fact]
    public void NotifyAndCancelReachThePhoneOnAndroidOnly()
    {
        AndroidJavaObject.Calls.Clear();
        Application.platform = RuntimePlatform.WindowsEditor;
        LocalNotifier.Notify(7, "icon", "Title", "Come back", 60);
        Assert.Empty(AndroidJavaObject.Calls);

        Application.platform = RuntimePlatform.Android;
        LocalNotifier.Notify(7, "icon", "Title", "Come back", 60);
        LocalNotifier.CancelNotification(7);
        Assert.Contains("com.brivilia.procricket_android.MainActivity.ShowNotification(7, icon, Title, Come back, 60)", AndroidJavaObject.Calls);
        Assert.Equal("com.brivilia.procricket_android.MainActivity.CancelNotification(7)", AndroidJavaObject.Calls.Last());
    }
}
