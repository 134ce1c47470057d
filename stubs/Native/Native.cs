// Stand-in for the phone's native bridge (ads, analytics, SNS apps, alerts, Google+ sign-in, network state): prints each call.
using System;
using UnityEngine;

public static class Native
{
    // Set by the host: offline unless told.
    public static bool NetworkConnected = false;
    // Set by the host: the packages installed on the phone (none unless told).
    public static string[] InstalledPackages = new string[0];
    // Signed in to Google+ (no account: nothing leaves the machine); a new start is signed out.
    internal static bool GooglePlusConnected;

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

    public static bool checkInstallPackage(string package)
    {
        Print("checkInstallPackage", package);
        return Array.IndexOf(InstalledPackages, package) >= 0;
    }

    // Not printed: the Google+ panel asks each frame.
    public static bool isConnectedGooglePlus()
    {
        return GooglePlusConnected;
    }

    // Signs in and answers as the plug-in does: to the share panel's object, at the next frame.
    public static void signInGooglePlus()
    {
        Print("signInGooglePlus");
        GooglePlusConnected = true;
        Engine.UnitySendMessage("SNS", "OnSuccessSigninGooglePlus");
    }
    public static void signOutGooglePlus() { Print("signOutGooglePlus"); GooglePlusConnected = false; }
    public static void disconnectedGooglePlus() { Print("disconnectedGooglePlus"); GooglePlusConnected = false; }

    public static void postFacebook(string url, string name, string description, string pictureUrl) { Print("postFacebook", url, name, description, pictureUrl); }
    public static void postTwitter(string message) { Print("postTwitter", message); }
    public static void postLine(string message) { Print("postLine", message); }
    public static void postWhatsApp(string message) { Print("postWhatsApp", message); }
    public static void postGooglePlus(string message) { Print("postGooglePlus", message); }

    public static void applicationQuit() { Print("applicationQuit"); }
}
