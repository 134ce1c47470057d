/*
 * Records social posting and recommended-app installs in the system save data. A post stamps the
 * current local time and saves at once. The install check asks the device about each listed
 * package and stores how many are installed.
 */
using UnityEngine;
using System;

/// <summary> SNS投稿やおすすめアプリのインストールの記録 </summary>
public class RewardManager : Singleton<RewardManager>
{
    /// <summary> おすすめアプリ(パッケージ名) </summary>
    private static readonly string[] RECOMMEND_PACKAGES = {
        "com.example.ninjajump",
        "com.example.ninjaslash",
        "com.example.ninjapuzzle",
    };

    /// <summary> SNSに投稿した日時を記録 </summary>
    public void UpdateSNSPostDate()
    {
        SaveData.SystemSaveData.SNSPostDate = DateTime.Now;
        SaveData.Save();
    }

    /// <summary> インストール済みのおすすめアプリ数を数えて記録 </summary>
    public void CheckInstalledPackage()
    {
        int count = 0;
        foreach (string package in RECOMMEND_PACKAGES)
        {
            if (Native.checkInstallPackage(package))
            {
                count++;
            }
        }
        // Saves only when the count differs from the stored one, so repeated checks with no change
        // do not write.
        if (SaveData.SystemSaveData.InstalledAppCount != count)
        {
            SaveData.SystemSaveData.InstalledAppCount = count;
            SaveData.Save();
        }
    }
}
