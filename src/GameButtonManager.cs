using UnityEngine;

/// <summary>
/// The game's button: on NGUI's OnClick it sends functionName with intArgument to TargetObj,
/// unless its flag in BtnActController is off.
/// </summary>
public class GameButtonManager : MonoBehaviour {

    public GameObject TargetObj;
    public string functionName;
    public int intArgument;

    /// <summary>
    /// True for the game screen's buttons (GameButtonFlg), false for the app's (AppButtonFlg).
    /// </summary>
    public bool GameButton;

    void OnClick()
    {
        if (GameButton)
        {
            if (!BtnActController.GameButtonFlg)
                return;
        }
        else
        {
            if (!BtnActController.AppButtonFlg)
                return;
            AudioManager.Instance._Play("SE_Button");
        }

        if (null != TargetObj)
        {
            TargetObj.SendMessage(functionName, intArgument);
        }
    }
}
