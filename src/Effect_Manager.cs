using UnityEngine;

/// <summary>
/// Full-screen fades of one scene: a black and a white sprite, each faded by its TweenAlpha.
/// </summary>
public class Effect_Manager : MonoBehaviour
{
    static private Effect_Manager myInstance;
    static public Effect_Manager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(Effect_Manager)) as Effect_Manager;
            }
            return myInstance;
        }
    }

    [SerializeField]
    private UISprite uis_Fade_Brack;
    [SerializeField]
    private UISprite uis_Fade_White;

    private UISprite uis_PlaySprite;
    private GameObject CallBackTarget;
    private string CallBackName;
    private bool ViewKeepFlg;

    public static void Effect_Play(EffectType m_Type, bool m_ResetFlg, bool m_ViewKeepFlg)
    {
        Effect_Play(m_Type, m_ResetFlg, null, string.Empty, m_ViewKeepFlg);
    }

    /// <summary>
    /// *_IN fades from opaque to clear, *_OUT from clear to opaque. m_ResetFlg starts from the
    /// fade's first value, otherwise from the sprite's present alpha. When it ends the sprite stays
    /// shown only with m_ViewKeepFlg, and m_CallBack is sent to m_Target.
    /// </summary>
    public static void Effect_Play(EffectType m_Type, bool m_ResetFlg, GameObject m_Target, string m_CallBack, bool m_ViewKeepFlg)
    {
        Instance.Play(m_Type, m_ResetFlg, m_Target, m_CallBack, m_ViewKeepFlg);
    }

    private void Play(EffectType m_Type, bool m_ResetFlg, GameObject m_Target, string m_CallBack, bool m_ViewKeepFlg)
    {
        bool InFlg = EffectType.Brack_IN == m_Type || EffectType.White_IN == m_Type;
        bool BrackFlg = EffectType.Brack_IN == m_Type || EffectType.Brack_OUT == m_Type;

        uis_PlaySprite = BrackFlg ? uis_Fade_Brack : uis_Fade_White;
        CallBackTarget = m_Target;
        CallBackName = m_CallBack;
        ViewKeepFlg = m_ViewKeepFlg;

        TweenAlpha Tween = uis_PlaySprite.GetComponent<TweenAlpha>();
        Tween.from = m_ResetFlg ? (InFlg ? 1 : 0) : uis_PlaySprite.color.a;
        Tween.to = InFlg ? 0 : 1;
        Tween.eventReceiver = gameObject;
        Tween.callWhenFinished = "Effect_End";

        uis_PlaySprite.gameObject.SetActive(true);
        Tween.ResetToBeginning();
        Tween.Play();
    }

    private void Effect_End()
    {
        uis_PlaySprite.gameObject.SetActive(ViewKeepFlg);

        if (null != CallBackTarget)
        {
            CallBackTarget.SendMessage(CallBackName);
        }
    }

    public static void Effect_TweeAlphaPlaySetting(bool m_PlayFlg)
    {
        Instance.uis_Fade_Brack.GetComponent<TweenAlpha>().enabled = m_PlayFlg;
        Instance.uis_Fade_White.GetComponent<TweenAlpha>().enabled = m_PlayFlg;
    }
}
