// Stand-in for SocialConnector, the native share plug-in: prints the share and keeps the last one.
using UnityEngine;

public static class SocialConnector
{
    public static string LastText, LastUrl, LastImagePath;

    public static void Share(string text, string url, string imagePath)
    {
        LastText = text;
        LastUrl = url;
        LastImagePath = imagePath;
        Debug.Log("Share: " + text + " | " + imagePath);
    }
}
