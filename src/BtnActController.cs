/*
 * Holds two static switches that decide whether app-level buttons and in-game buttons may be
 * pressed, and pairs them with button handlers that switch scenes or call social, ranking and
 * video services. The game mode is stored on App_MainManager before ScenePlay loads so the play
 * scene can read it. Every service handler sets both switches back to true after its call.
 */
using UnityEngine;

public class BtnActController : MonoBehaviour {

    public static bool GameButtonFlg { get; set; }
    public static bool AppButtonFlg { get; set; }

    /*
     *  AppButtonFlg ：アプリで使用するボタンに対してのフラグ 
     *                  ゲーム中は押せないように
     *  GameButtonFlg ：ゲーム画面のボタンのみのフラグ 
     *                  処理中は押せないように
     */
    public static void ButtonPushFlag(bool AppFlg, bool GameFlg)
    {
        //アプリボタンのやつ
        AppButtonFlg = AppFlg;
        //アプリゲームボタンのやつ
        GameButtonFlg = GameFlg;
    }

    /// <summary>
    /// Sets both switches to the same value in one call, for example true to unlock every button at
    /// once.
    /// </summary>
    public static void ButtonPushFlag(bool AllButtonFlg)
    {
        AppButtonFlg = AllButtonFlg;
        GameButtonFlg = AllButtonFlg;
    }

    private void AppLoadTitle()
    {
        Application.LoadLevel("SceneTop");
    }
    private void AppLoadStart_Normal()
    {
        App_MainManager.Instance.emGameMode = enumGameMode.Normal;
        Application.LoadLevel("ScenePlay");
    }
    private void AppLoadStart_Endless()
    {
        App_MainManager.Instance.emGameMode = enumGameMode.Endless;
        Application.LoadLevel("ScenePlay");
    }
    /// <summary>
    /// Reloads ScenePlay without touching emGameMode, so a restart keeps whichever mode the last
    /// game used.
    /// </summary>
    private void AppLoadStart_ReStart()
    {
        Application.LoadLevel("ScenePlay");
    }
    private void Coll_Ranking()
    {
        LobiManager.Instance.Get_PresentRanking();
        ButtonPushFlag(true);
    }

    public void call_SNS()
    {
        SocialManager.Instance.call_SNS_Default();
        ButtonPushFlag(true);
    }
    public void callReview()
    {
        SocialManager.Instance.call_ReviewURL();
        ButtonPushFlag(true);
    }
    public void callVideoApp()
    {
        AdsManager.instance.ctrlShowVideo();
        ButtonPushFlag(true);
    }

    public void callWebView()
    {
        ButtonPushFlag(true);
    }
}
