/*
 * Drives the top screen. It loads saved data, shows the normal-mode high score, applies sound
 * settings and starts the top BGM. Its public methods open and close the settings and help popups.
 * The sound button flips the volume between off and on and then redraws which toggle icon is
 * visible.
 */
using UnityEngine;

public class TopSceneController : GameManager
{
    public static bool TopAwakeFlg;

    public static bool TopSceneFlg = false;

    [SerializeField]
    private UILabel uil_HighScore;
    [SerializeField]
    private GameObject Popup_Setting;
    [SerializeField]
    private GameObject go_SoundOFF;
    [SerializeField]
    private GameObject go_SoundON;
    [SerializeField]
    private GameObject Popup_Help;



    // Use this for initialization
    void Awake()
    {
        TopSceneFlg = true;
        GamePlayFlg = false;
        // Static flags mark that the top scene, not gameplay, is now active.
        Brack_IN();
    }

    void Start()
    {

        App_MainManager.Instance.LoadALLData();
        set_HighScore();

        GameSoundSet(string.Empty);

        AudioManager.Instance._Play("BGM_Top");
        BtnActController.ButtonPushFlag(true);



        // TopAwakeFlg is static, so it outlives scene loads: the first Start only sets it, and
        // every later return to this scene shows an interstitial ad.
        if (TopAwakeFlg)
        {
            AdsManager.instance.ctrlShowInters();
        }
        else
        {
            TopAwakeFlg = true;
        }
       

    }

    private void set_HighScore()
    {
        // The "00" format pads to two digits, so a score of 7 displays as 07.
        uil_HighScore.text = "ハイスコア\n(通常モード)\n" + App_MainManager.Instance.NormalHighScore.ToString("00");

    }

    public void PupUpSetting_Open()
    {
        SoundSetting_View();
        Popup_Setting.SetActive(true);
        BtnActController.ButtonPushFlag(true);
    }

    public void PupUpSetting_Close()
    {
        Popup_Setting.SetActive(false);
        BtnActController.ButtonPushFlag(true);
    }

    private void SoundSetting_View()
    {
        // A nonzero volume shows go_SoundOFF and hides go_SoundON, and zero does the reverse, so
        // exactly one of the pair is visible.
        if (AudioManager.Instance.AudioVolumeReturn() != 0)
        {
            go_SoundOFF.SetActive(true);
            go_SoundON.SetActive(false);
        }
        else
        {
            go_SoundOFF.SetActive(false);
            go_SoundON.SetActive(true);

        }
    }

    private void SoundSetting_Volume()
    {
        // Any nonzero volume becomes 0, and 0 becomes 1.
        AudioManager.Instance.AudioVolumeSet(AudioManager.Instance.AudioVolumeReturn()==0 ?1:0);

    }

    public void SoundSetting_Click()
    {
        // The volume must change before the view refreshes, because the view reads the current
        // volume.
        SoundSetting_Volume();
        SoundSetting_View();
        BtnActController.ButtonPushFlag(true);
    }

    public void PupUpHelp_Open()
    {
        
        Popup_Help.SetActive(true);
        BtnActController.ButtonPushFlag(true);

    }


    public void PupUpHelp_Close()
    {
        Popup_Help.SetActive(false);
        BtnActController.ButtonPushFlag(true);
    }
}
