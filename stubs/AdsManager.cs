// Stand-in for AdsManager, the ad networks (banners, interstitials, videos, native icon ads): no
// ads are served; each call prints and keeps what it was asked to show.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    /// <summary>True as for a user who has not paid to remove ads.</summary>
    public bool AdsViewFlg = true;

    public bool[] Banner = new bool[3];
    public bool NativeIcon;
    public int IntersCount, VideoCount;

    void Awake()
    {
        if (instance == null) instance = this;
    }

    public void ctrlShowBanner(int number, bool show)
    {
        Banner[number] = show;
        Debug.Log("Ads: banner " + number + (show ? " shown" : " hidden"));
    }

    public void NendAdNative_View(bool show)
    {
        NativeIcon = show;
        Debug.Log("Ads: icon " + (show ? "shown" : "hidden"));
    }

    public void ctrlShowInters() => ctrlShowInters(false, 0);

    public void ctrlShowInters(bool immediately, float wait)
    {
        IntersCount++;
        Debug.Log("Ads: interstitial");
    }

    public void ctrlShowVideo()
    {
        VideoCount++;
        Debug.Log("Ads: video");
    }
}
