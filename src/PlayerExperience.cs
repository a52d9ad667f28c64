/*
 * Shows a player level and progress bar from experience points, with 30 points per level.
 */
using UnityEngine;

public class PlayerExperience : MonoBehaviour {

    private const int MaxExUpLine = 30; // 経験値アップ計算用

    [SerializeField]
    private UILabel uil_Text_UserLevel;
    [SerializeField]
    private UISlider uis_Bar_Color;

    private int Ex;



	void Start ()
    {
        Init_Experience();
	}

    /// <summary>
    /// 経験値初期化.
    /// </summary>
    private void Init_Experience()
    {
        // Level is points divided by 30 plus one, and the bar is the remainder's share: 65 points
        // gives level 3 and a bar of 5/30, about 0.17.
        uil_Text_UserLevel.text = (Ex / MaxExUpLine + 1).ToString();
        uis_Bar_Color.value = (Ex % MaxExUpLine) / (float)MaxExUpLine;
    }
}
