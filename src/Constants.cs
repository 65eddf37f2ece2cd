/*
 * Holds game-wide constants: the final level number, the attempt count for ads, social and store
 * links, and the link used by the rate button.
 */
using UnityEngine;

public class Constants
{
    public const int MAX_LEVEL = 12;
    public const int ATTEMPS_COUNT_TO_SHOW_AD = 5;
    public const string SOCIAL_LINK = "https://vk.com/examplestudio";
    public const string IOS_APP_LINK = "https://itunes.apple.com/app/id0000000000";
    public const string ANDROID_APP_LINK = "https://play.google.com/store/apps/details?id=com.example.mazeball";
    public static string GetCurrentPlatformAppLink()
    {
        // Returns the Android store link.
        return ANDROID_APP_LINK;
    }
}
