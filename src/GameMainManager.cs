/*
 * Runs one timed panel-tapping game: InitData shows the start view and loads the mode's high
 * score, GamePLayStart begins the countdown, and Update drains the timer until it reaches zero and
 * GameEnd runs. Each level asks one ReturnPanelManager from RP_Manager to mark panels as return
 * panels. A correct tap adds to the score and stops the clock during the flip animation.
 * Awake_Game then raises the level and resumes the clock. A wrong tap costs one second.
 * GameEnd_MoveWallEnd compares the score with the stored best, saves, and shows the result view.
 */
using UnityEngine;

public class GameMainManager : GameManager
{
    private const int MAX_GAME_LV = 100;
    /// <summary>
    /// Seconds added on a wrong tap; it is negative, so each miss removes one second, and InitData
    /// shows it as "-1".
    /// </summary>
    private const int DecreasesTime = -1;

    private static GameMainManager myInstance = null;

    [HideInInspector]
    public int R_panelInstanceCount = 1;

    [SerializeField]
    private ReturnPanelManager[] RP_Manager;
    private int RP_ManagerIndex;

    [SerializeField]
    private GameObject[] go_ModeStartInfo;
    [SerializeField]
    private UISprite uis_Heder_Frame;

    [SerializeField]
    private GameObject[] go_GameStartView;

    [SerializeField]
    private GameObject[] go_GamePlayView;

    [SerializeField]
    private GameObject[] go_GameEndView;

    [SerializeField]
    private GameObject go_ALLView;

    [SerializeField]
    private GameObject PupUp_Suspende;

    [SerializeField]
    private Animation am_GameStartWall;

    [SerializeField]
    private Animation am_GamePlayPanelRote;

    [SerializeField]
    private Animation am_GameEndWall;
      
    [SerializeField]
    private UILabel uil_ElapsedTime;

    private float timer = 0.0f;
    /// <summary>
    /// Starts at 30 seconds; in Endless mode Awake_Game recomputes it every level.
    /// </summary>
    private float MAX_GAMETIME = 30.0f;

    [SerializeField]
    private UILabel uil_HighScore;

    [SerializeField]
    private UILabel uil_TapPanel;

    [SerializeField]
    private UILabel uil_EndScore;

    [SerializeField]
    private GameObject goHighScore_Director;

    [SerializeField]
    private UISlider uis_PlayBar;

    [SerializeField]
    private UILabel uil_Text_TimeEf;

    [SerializeField]
    private TweenEvent TwEv_Text_TimeEf;

    private int GameLevel;
    private int TapPanelCount;
    private int HighScore;

    private bool Flg_GamePaused;
    private bool Flg_GameEnd;
    private bool Flg_GameStart;
    private bool Flg_HighScore;

    /// <summary>
    /// Cleared by Tap_ReversePanel_Am and set again by Awake_Game, so the countdown stands still
    /// while a correct panel flips.
    /// </summary>
    private bool Flg_TimeCount = true;

    private int PanelLevel;

    public static GameMainManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GameMainManager)) as GameMainManager;
            }
            return myInstance;
        }
    }

    void Start()
    {
        InitData();

        GameSoundSet(string.Empty);
        AudioManager.Instance._Play("BGM_GameMain");

        Awake_Game();
    }

    void Update()
    {
        // The countdown runs only between GamePLayStart and the end, and never while paused.
        if (!Flg_GameStart || Flg_GamePaused || Flg_GameEnd)
            return;

        if (!Flg_TimeCount)
            return;

        timer -= Time.deltaTime;


        // Both end flags are set before GameEnd so later frames return early and GameEnd runs
        // once; the timer is clamped so the label never shows a negative time.
        if(0 >= timer)
        {
            Flg_GameEnd = true;
            Flg_GamePaused = true;
            timer = 0.0f;

            Time_View();
            GameEnd();
        }
        else
        {
            Time_View();
        }
    }

    private void Time_View()
    {
        // Formats with two decimals and swaps the point for a colon, so 12.345 seconds shows as
        // "12:35"; the bar fills by the remaining share, 15 of 30 giving 0.5.
        uil_ElapsedTime.text = timer.ToString("F2").Replace(".", ":");

        uis_PlayBar.value = timer / MAX_GAMETIME;
    }

    /// <summary>
    /// Adds mTime to the timer and clamps it to 0..MAX_GAMETIME. Reaching zero here does not end
    /// the game; Update ends it on its next counted frame, once the timer goes below zero.
    /// </summary>
    private void Time_Calculation(float mTime)
    {
        if (Flg_GameEnd)
            return;

        timer += mTime;

        if (timer > MAX_GAMETIME)
            timer = MAX_GAMETIME;
        else if (timer < 0f)
            timer = 0;

        Time_View();
    }

    public void GamePause(int mPauseType)
    {
        // 1 pauses and shows the suspend popup, 2 hides it and resumes; any other value leaves the
        // state as it was, yet buttons are unlocked in every case.
        switch (mPauseType)
        {
            case 1:
                Flg_GamePaused = true;
                PupUp_Suspende.SetActive(true);
                break;
            case 2:
                PupUp_Suspende.SetActive(false);
                Flg_GamePaused = false;
                break;
        }
        BtnActController.ButtonPushFlag(true);
    }


    private void InitData()
    {
        GameObjViewSetting(true, false, false);

        App_MainManager.Instance.LoadALLData();

        // A mode that is neither Normal nor Endless leaves HighScore at 0 and the header
        // unchanged.
        if(enumGameMode.Normal == App_MainManager.Instance.emGameMode)
        {
            HighScore = App_MainManager.Instance.NormalHighScore;
            uis_Heder_Frame.spriteName = "Play_Normal_back";
            go_ModeStartInfo[0].SetActive(true);
            go_ModeStartInfo[1].SetActive(false);
        }
        else if(enumGameMode.Endless == App_MainManager.Instance.emGameMode)
        {
            HighScore = App_MainManager.Instance.EndlessHighScore;
            uis_Heder_Frame.spriteName = "Play_Endless_back";
            go_ModeStartInfo[0].SetActive(false);
            go_ModeStartInfo[1].SetActive(true);
        }

        am_GameStartWall.gameObject.SetActive(true);

        // The game stays paused until GamePLayStart, so taps and the countdown are ignored behind
        // the start wall.
        Flg_GamePaused = true;
        Flg_GameStart = false;

        timer = MAX_GAMETIME;
        TapPanelCount = 0;
        // Shows whole seconds here, "30" at start, while Time_View later switches to the "F2"
        // colon format.
        uil_ElapsedTime.text = timer.ToString("00");
        uil_HighScore.text = HighScore.ToString("00");
        uil_TapPanel.text = TapPanelCount.ToString("00");
        uil_Text_TimeEf.text = DecreasesTime.ToString();

        BtnActController.ButtonPushFlag(true);
    }

    public void GamePLay_WallTAP()
    {
        AudioManager.Instance._Play("SE_ShutterOpen");
        am_GameStartWall.Play();
    }

    public void GamePLayStart()
    {
        // The guard keeps a second call from resetting the views or flags mid-game.
        if (!Flg_GameStart)
        {
            GameObjViewSetting(false, true, false);

            Flg_GameStart = true;
            Flg_GamePaused = false;

            App_MainManager.Instance.GameNawPlayFlg = true;
        }
    }

    /// <summary>
    /// Expects at least three values: index 0 for the start view, 1 for the play view, 2 for the
    /// end view. go_ALLView is shown whenever the end view is hidden, so (false, false, false) in
    /// GameEnd keeps it visible.
    /// </summary>
    public void GameObjViewSetting(params bool[] m_ObjView)
    {
        foreach (var Obj in go_GameStartView)
        {
            Obj.SetActive(m_ObjView[0]);
        }

        foreach (var Obj in go_GamePlayView)
        {
            Obj.SetActive(m_ObjView[1]);
        }

        foreach (var Obj in go_GameEndView)
        {
            Obj.SetActive(m_ObjView[2]);
        }

        go_ALLView.SetActive(!m_ObjView[2]);
    }

    /// <summary>
    /// Hides all views and plays the closing shutter. The result screen is built in
    /// GameEnd_MoveWallEnd.
    /// </summary>
    private void GameEnd()
    {
        Flg_GamePaused = true;

        GameObjViewSetting(false, false, false);

        AudioManager.Instance._Play("SE_ShutterClose");
        am_GameEndWall.gameObject.SetActive(true);
        am_GameEndWall.Play();
    }
    private void GameEnd_MoveWallEnd()
    {

        AdsViewSeting.Instance.AdsView_Selet("Result");

        App_MainManager.Instance.GameNawPlayFlg = false;

        AudioManager.Instance._Stop("BGM_GameMain");
        AudioManager.Instance._Play("BGM_Results");

        goHighScore_Director.SetActive(false);
        Flg_HighScore = false;

        uil_EndScore.text = TapPanelCount.ToString("00");
        // Only a strictly higher score counts; tying the best leaves Flg_HighScore false, so
        // GameEnd_HighScoreView shows nothing.
        if (HighScore < TapPanelCount)
        {
            Flg_HighScore = true;

            uil_HighScore.text = TapPanelCount.ToString("00");
            if(enumGameMode.Normal == App_MainManager.Instance.emGameMode)
            {
                App_MainManager.Instance.NormalHighScore = TapPanelCount;
            }
            else if (enumGameMode.Endless == App_MainManager.Instance.emGameMode)
            {
                App_MainManager.Instance.EndlessHighScore = TapPanelCount;
            }

            // The new best has already been written to App_MainManager, so PushRanking_HighScore
            // reads and sends this score.
            PushRanking_HighScore();
        }

        // Data is saved even when no record was set.
        App_MainManager.Instance.SaveALLData();

        GameObjViewSetting(false, false, true);

        BtnActController.ButtonPushFlag(true);

    }

    public void GameEnd_HighScoreView()
    {
        if (!Flg_HighScore)
            return;

        goHighScore_Director.SetActive(true);
    }

    // ********************HighScoreをPushランキング送信
    public void PushRanking_HighScore()
    {
        string L_HighScoreKey = string.Empty;
        int L_GameModeValue = 0;
        int L_BestScore = 0;

        // Picks the ranking key and best score for the current mode; an unknown mode leaves the
        // key empty and nothing is sent.
        switch (App_MainManager.Instance.emGameMode)
        {
            case enumGameMode.Normal:
                L_HighScoreKey = "Ranking_NormalHighScore";
                L_GameModeValue = 0;
                L_BestScore = App_MainManager.Instance.NormalHighScore;
                break;

            case enumGameMode.Endless:
                L_HighScoreKey = "Ranking_EndlessHighScore";
                L_GameModeValue = 1;
                L_BestScore = App_MainManager.Instance.EndlessHighScore;
                break;
        }

        if (string.Empty == L_HighScoreKey)
            return;

        LobiManager.Instance.Set_Data(L_HighScoreKey, L_BestScore);
    }

    /// <summary>
    /// ゲーム初期化.
    /// </summary>
    public void Awake_Game()
    {
        // GameLevel stops at 100. PanelLevel changes only at levels 1, 5, 15 and 25 and otherwise
        // keeps its last value: levels 1–4 use manager 0, 5–14 manager 1, 15–24 manager 2 and 25
        // onward manager 3.
        if (MAX_GAME_LV > GameLevel)
        {
            GameLevel++;
        }

        switch (GameLevel)
        {
            case 1:
                PanelLevel = 0;
                break;
            case 5:
                PanelLevel = 1;
                break;
            case 15:
                PanelLevel = 2;
                break;
            case 25:
                PanelLevel = 3;
                break;
        }

        if(enumGameMode.Endless == App_MainManager.Instance.emGameMode)
        {
            // Endless time shrinks by 0.2 s per level with a floor of one second: level 1 gives
            // 9.8 s, level 45 gives 1.0 s, and level 50 would give 0, clamped to 1. Normal mode
            // keeps its remaining time across levels.
            MAX_GAMETIME = 10.0f - GameLevel * 0.2f;
            if(1.0f > MAX_GAMETIME)
                MAX_GAMETIME = 1.0f;

            timer = MAX_GAMETIME;
            Time_View();
        }

        Instance_RPanel(PanelLevel, 1);

        Flg_TimeCount = true;
    }
    void OnApplicationPause(bool pauseStatus)
    {
        // Going to the background during play opens the pause popup; returning does not resume, so
        // the player must close the popup through GamePause(2).
        if (pauseStatus)
        {
            if (!Flg_GameStart || Flg_GameEnd)
                return;
            GamePause(1);
        }
    }
    public void SNS_SocialPush()
    {
        SocialManager.Instance.call_SNS(0, "スコア：" + TapPanelCount + "祝");
    }

    /// <summary>
    /// NO,RETURNフラグをnew.
    /// </summary>
    /// <param name="m_RP_ManagerIndex"></param>
    /// <param name="m_R_panelInstanceCount"></param>
    public void Instance_RPanel(int m_RP_ManagerIndex, int m_R_panelInstanceCount)
    {
        R_panelInstanceCount = m_R_panelInstanceCount;
        RP_ManagerIndex = m_RP_ManagerIndex;

        RP_Manager[RP_ManagerIndex].Init_PanelData();

        RP_Manager[RP_ManagerIndex].gameObject.SetActive(true);

        BtnActController.GameButtonFlg = true;

    }
    /// <summary>
    /// Returnパネルをタップした時の処理.
    /// </summary>
    /// <param name="m_Index">Index.</param>
    public void Tap_ReversePanel_Am(int m_Index)
    {
        if (Flg_GamePaused)
            return;

        Flg_TimeCount = false;

        BtnActController.GameButtonFlg = false;

        AudioManager.Instance._Play("SE_Great");

        RP_Manager[RP_ManagerIndex].Panel_Effect(m_Index, true);

        TapPanelCount++;
        uil_TapPanel.text = TapPanelCount.ToString("00");

        RP_Manager[RP_ManagerIndex].Select_PanelReverseMode(m_Index, false);
        RP_Manager[RP_ManagerIndex].PanelReverseAnime(m_Index);
    }

    /// <summary>
    /// ReAwake.反転させたままではレベルアップの８アニメ再生できないので.
    /// </summary>
    public void Tap_ReverseAnimeAwake()
    {
        RP_Manager[RP_ManagerIndex].gameObject.SetActive(false);
        Awake_Game();
    }


    /// <summary>
    /// Returnパネルをタップした時の処理.
    /// </summary>
    /// <param name="m_Index">Index.</param>
    public void Tap_ReversePanel(int m_Index)
    {
        // Decrements first, then compares, so with the usual count of 1 the first call reaches 0
        // and starts the rotation animation.
        if((R_panelInstanceCount -= 1) <= 0)
        {
            am_GamePlayPanelRote.Play();
        }
        BtnActController.GameButtonFlg = true;
    }


    /// <summary>
    /// 通常のパネルをタップした時の処理.
    /// </summary>
    /// <param name="m_Index">Index.</param>
    public void Tap_Panel(int m_Index)
    {
        if (Flg_GamePaused)
            return;

        AudioManager.Instance._Play("SE_NoGreat");

        // Text_. 拡縮アニメ
        TwEv_Text_TimeEf.Tween_Play();
        Time_Calculation(DecreasesTime);
        
        RP_Manager[RP_ManagerIndex].Panel_Effect(m_Index, false);
    }
}
