/*
 * Wraps Google Play Games sign-in and achievements through a static Java class that is created
 * only in release builds; otherwise every call returns early and IsSignedIn returns false. A saved
 * login flag triggers automatic login at Init, and the sign-in callbacks update that flag and run
 * any action ShowAchievements left pending.
 */
using UnityEngine;

public class GooglePlayGameService : Singleton<GooglePlayGameService>
{
	static AndroidJavaClass native;
	static bool connected;

	public System.Action delegateSignInSucceeded;

	protected override void Init ()
	{
		native = null;
		
		if (Property.release == false) {
			return;
		}
		
		native = new AndroidJavaClass ("jp.brarovik.services.social.GooglePlusNative");
		
		if (PlayerPrefs.GetInt (Property.SaveVersion () + "GP_LOGINED", 0) == 1) {
			Login ();
		}
		delegateSignInSucceeded = null;
	}

	/// <summary>
	/// Displays Google+ Achievements
	/// </summary>
	public void ShowAchievements ()
	{
		if (native == null) {
			return;
		}

		if (IsSignedIn () == false) {
			Login ();
			// OnSignInSucceeded runs this once and clears it, so the achievements screen opens
			// after the login completes.
			delegateSignInSucceeded = ShowAchievements;
			return;
		}

		native.CallStatic ("showAchievements");
	}

	/// <summary>
	/// Unlocks an achievemnt and pops up the notification view near the top of the screen.
	/// </summary>
	public void UnlockAchievement (string achieve_id, float persentage = 100f)
	{
		if (IsSignedIn () == false) {
			return;
		}
		
		if (native == null) {
			return;
		}
		
		native.CallStatic ("unlockAchievement", achieve_id);
		
		// The page view is tracked only the first time an achievement id is unlocked under the
		// current save version; the unlock call itself is sent every time.
		if (PlayerPrefs.GetInt (Property.SaveVersion () + "GP_UNLOCKED_" + achieve_id, 0) == 0) {
			Native.TrackPageView ("/Achieve/" + achieve_id);
		}
		PlayerPrefs.SetInt (Property.SaveVersion () + "GP_UNLOCKED_" + achieve_id, 1);
	}
	
	
	/* Google+ */	
	
	public void Login ()
	{
		if (native == null) {
			return;
		}
		
		native.CallStatic ("login");
	}
	
	public bool IsSignedIn ()
	{
		if (native == null) {
			return false;
		}
		
		return native.CallStatic<bool> ("isSignedIn");
	}
	
	public void OnSignInSucceeded ()
	{
		if (delegateSignInSucceeded != null) {
			delegateSignInSucceeded ();
			delegateSignInSucceeded = null;
		}
		
		connected = true;
		PlayerPrefs.SetInt (Property.SaveVersion () + "GP_LOGINED", 1);
		Native.TrackPageView ("/GP IN");
	}
	
	public void OnSignInFailed ()
	{
		connected = false;
		// Clearing the saved flag stops the next Init from logging in automatically.
		PlayerPrefs.SetInt (Property.SaveVersion () + "GP_LOGINED", 0);
	}
	
	public void OnSignOut ()
	{
	}
}
