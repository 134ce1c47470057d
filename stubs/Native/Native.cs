// Stand-in for the phone's native bridge (ads, analytics, SNS apps, alerts, Google+ sign-in, network state): prints each call.
using System;

public static class Native
{
    // Set by the host: offline unless told.
    public static bool NetworkConnected = false;

    static void Print(string name, params object[] args)
    {
        Console.WriteLine("Native." + name + "(" + string.Join(", ", args) + ")");
    }

    public static void enableAds(bool enable) { Print("enableAds", enable); }
    public static void TrackPageView(string page) { Print("TrackPageView", page); }
    public static void SNSTrackPageView(string page) { Print("SNSTrackPageView", page); }
    public static void ShowMessage(string title, string message, string button) { Print("ShowMessage", title, message, button); }

    public static bool IsConnectedNetwork()
    {
        Print("IsConnectedNetwork");
        return NetworkConnected;
    }

    // No app is installed here.
    public static bool checkInstallPackage(string package)
    {
        Print("checkInstallPackage", package);
        return false;
    }

    // Google+ is never connected.
    public static bool isConnectedGooglePlus()
    {
        Print("isConnectedGooglePlus");
        return false;
    }

    public static void signInGooglePlus() { Print("signInGooglePlus"); }
    public static void signOutGooglePlus() { Print("signOutGooglePlus"); }
    public static void disconnectedGooglePlus() { Print("disconnectedGooglePlus"); }

    public static void postFacebook(string url, string name, string description, string pictureUrl) { Print("postFacebook", url, name, description, pictureUrl); }
    public static void postTwitter(string message) { Print("postTwitter", message); }
    public static void postLine(string message) { Print("postLine", message); }
    public static void postWhatsApp(string message) { Print("postWhatsApp", message); }
    public static void postGooglePlus(string message) { Print("postGooglePlus", message); }

    public static void applicationQuit() { Print("applicationQuit"); }
}
