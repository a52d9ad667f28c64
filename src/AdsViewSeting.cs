/*
 * Chooses which ad placements (banner 1, banner 2 and a native icon) are shown and pushes that
 * choice to AdsManager. Scene loads and Ads_Refresh restart a delayed coroutine that picks the set
 * by scene name, while AdsView_Selet picks it by screen name. Both hide everything when
 * AdsManager.AdsViewFlg is false. InitadsView stores the three flags and adsView applies them. On
 * resume from a pause it may request an interstitial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MyLibrary;

public class AdsViewSeting : MonoBehaviour
{
    public bool ApplicationPauseAdView = true;

	private static AdsViewSeting myInstance;

	public static AdsViewSeting Instance
	{
		get
		{
			return myInstance;
		}
	}

	[HideInInspector]
	public bool AdsIconDisplaySizeViewFlg;

	bool ApplicationPauseFLg;

	[HideInInspector]
	public bool ShowIntersView;

	void Awake ()
	{
		// Only the first instance becomes the singleton and computes the icon flag; later
		// instances leave Instance unchanged.
		if (null == myInstance) {
			myInstance = this;
			AdsIconDisplaySizeRatio ();
		}
	}

	void OnLevelWasLoaded ()
	{
		Ads_Refresh ();
	}

	public void Ads_Refresh ()
    {
		// Stopping first restarts the delay, so repeated refreshes apply once, 0.5 s after the
		// last call.
		StopCoroutine ("LoadSceneAds");
		StartCoroutine ("LoadSceneAds");
	}
	IEnumerator LoadSceneAds ()
    {
		yield return new WaitForSeconds (0.5f);

        if (!AdsManager.instance.AdsViewFlg)
        {
            AdsViewSeting.Instance.InitadsView(false, false, false);
            yield break;
        }

		// Scenes not listed keep whatever placements were last applied.
		switch (Application.loadedLevelName) {
		case "SceneTop":
			InitadsView (true, false, false);
			break;
		case "ScenePlay":
			InitadsView (true, false, AdsIconDisplaySizeViewFlg);
			break;
		}
	}

	public void AdsView_Selet (string mName)
    {
        if (!AdsManager.instance.AdsViewFlg)
        {
            AdsViewSeting.Instance.InitadsView(false, false, false);
            return;
        }

		switch (mName) {

		case "Result":
			InitadsView (false, true, false);
			break;
		}
	}

	bool Banner_1;
	bool Banner_2;
	bool Icon_1;

	public void InitadsView (bool mBanner_1, bool mBanner_2, bool mIcon_1)
	{ 
		Banner_1 = mBanner_1;
		Banner_2 = mBanner_2;
		Icon_1 = mIcon_1;

		adsView ();
	}

	public void adsView ()
	{
		// A NullReferenceException is logged, and the calls after the failing one are skipped.
		try {
		AdsManager.instance.NendAdNative_View(Icon_1);
			
		AdsManager.instance.ctrlShowBanner(1, Banner_1);
		AdsManager.instance.ctrlShowBanner(2, Banner_2);
		} catch (NullReferenceException er) {
			Debug.Log ("ERROR NullReferenceException >> " + er);
		}
	}

	public void adsDontView ()
	{
		try {
			AdsManager.instance.NendAdNative_View(false);
			
			AdsManager.instance.ctrlShowBanner(1, false);
			AdsManager.instance.ctrlShowBanner(2, false);
		} catch (NullReferenceException er) {
			Debug.Log ("ERROR NullReferenceException >> " + er);
		}
	}

	void OnApplicationPause (bool pauseStatus)
	{
        if (!ApplicationPauseAdView) return;

		if (pauseStatus) {
			ApplicationPauseFLg = true;
		} else {
			try {
				// A ShowIntersView set before this resume suppresses the interstitial; the else
				// branch clears it, so only one resume is skipped.
				if (ApplicationPauseFLg && !ShowIntersView) {
					ApplicationPauseFLg = false;
					if(App_MainManager.Instance.GameNawPlayFlg) return;//ゲーム続き
					AdsManager.instance.ctrlShowInters(false, 9999f);
				} else {
					ApplicationPauseFLg = false;
					ShowIntersView = false;
				}
			} catch (NullReferenceException er) {
				Debug.Log ("ERROR NullReferenceException >> " + er);
			}
		}
	}

	private void AdsIconDisplaySizeRatio ()
	{
		float mDivisor = MyMethod.GreatestCommonDivisor (Screen.height, Screen.width);
		float mHeight = Screen.height / mDivisor;//縦比率
		float mWidth = Screen.width / mDivisor;//横比率
		// Dividing both sides by their GCD keeps the ratio: 1080x1920 gives 16/9 ≈ 1.78, so true;
		// 1536x2048 gives 4/3 ≈ 1.33, so false.
		AdsIconDisplaySizeViewFlg = mHeight / mWidth >= 1.64f; //大型の表示ボタン
	}
}
