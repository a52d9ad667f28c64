/*
 * Runs one panel's visuals and tap forwarding. PanelClick sends functionName with intArgument to
 * TargetObj through Unity's SendMessage, and nothing is sent when no target is set. The effect
 * methods each rewind a tween with ResetToBeginning before playing it, so a replay always starts
 * from the first frame.
 */
using UnityEngine;

public class TapObjManager : MonoBehaviour {

    public GameObject TargetObj;
    public string functionName;
    public int intArgument;

    [SerializeField]
    private GameObject goEf_OK;
    [SerializeField]
    private TweenScale tsEf_OK;

    [SerializeField]
    private GameObject goEf_NG;
    [SerializeField]
    private TweenScale tsEf_NG;

    public TweenRotation TwRote;

    [SerializeField]
    private ParticleSystem Particle_Kira;

    public void InitObj()
    {
        // The tweens are rewound and their objects hidden, so both effects are invisible until
        // Play_OK or Play_NG activates them.
        tsEf_OK.enabled = true;
        tsEf_OK.ResetToBeginning();
        goEf_OK.SetActive(false);

        tsEf_NG.enabled = true;
        tsEf_NG.ResetToBeginning();
        goEf_NG.SetActive(false);
    }

    /// <summary>
    /// パネルをタップした時の処理.
    /// </summary>
    public void PanelClick()
    {
        if (null != TargetObj)
        {
            TargetObj.SendMessage(functionName, intArgument);
        }
    }

    /// <summary>
    /// パネル反転アニメーション再生.
    /// </summary>
    public void Play_TwRote()
    {
        TwRote.enabled = true;
        TwRote.ResetToBeginning();
        TwRote.Play();
    }

    /// <summary>
    /// パネル正解エフェクト再生.
    /// </summary>
    public void Play_OK()
    {
        // Only the correct-tap effect also plays the sparkle particles.
        Particle_Kira.Play();
        goEf_OK.SetActive(true);
        tsEf_OK.enabled = true;
        tsEf_OK.ResetToBeginning();
        tsEf_OK.Play();
    }

    /// <summary>
    /// パネル間違いエフェクト再生.
    /// </summary>
    public void Play_NG()
    {
        goEf_NG.SetActive(true);
        tsEf_NG.enabled = true;
        tsEf_NG.ResetToBeginning();
        tsEf_NG.Play();
    }
}
