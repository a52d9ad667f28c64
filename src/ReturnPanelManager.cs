/*
 * Sets up one panel layout: all panels are reset to normal, then a random subset becomes return
 * panels. Each panel's sprite, flip, color and handler name are switched between the two kinds.
 * GameMainManager drives it by index for flips and tap effects, and Init_PanelData reads
 * GameMainManager.Instance.R_panelInstanceCount, so that value must be set first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReturnPanelManager : MonoBehaviour {

    [SerializeField]
    private TapObjectData Todata;

    private int MaxPanelCount;
    private int RandamData;
    private int OldPanelCount;
    private int PanelIndexCount;

    private bool InstansMode = true;

    private List<int> PanelIndex = new List<int>();

    /// <summary>
    /// パネル情報初期化.
    /// </summary>
    public void Init_PanelData()
    {
        // Falls back to a TapObjectData on the same object when none was assigned in the
        // Inspector.
        if(null == Todata)
        {
            Todata = GetComponent<TapObjectData>();
        }

        MaxPanelCount = Todata.C_TapPanel.Length;

        // Every panel starts as a normal one, so only the panels picked below become return
        // panels.
        ResetPanel(MaxPanelCount);

        PanelIndex.Clear();

        for (int i = 0; i < MaxPanelCount; i++)
        {
            PanelIndex.Add(i);
        }

        OldPanelCount = MaxPanelCount;
        PanelIndexCount = MaxPanelCount;

        // Picks panels without repeats: a random position in the shrinking PanelIndex list is
        // converted and then removed. With 9 panels and a count of 1, one random panel becomes a
        // return panel. The check comes after the pick, so at least one panel is always converted,
        // and a count above the panel total converts all of them.
        for (int i = 0; i < MaxPanelCount; i++)
        {
            RandamData = UnityEngine.Random.Range(0, PanelIndexCount);
            PanelIndexCount -= 1;
            ReturnPanel(PanelIndex[RandamData]);
            PanelIndex.RemoveRange(RandamData, 1);

            if (i + 1 >= GameMainManager.Instance.R_panelInstanceCount)
                break;
        }
    }

    /// <summary>
    /// 通常のパネルに変える.
    /// </summary>
    /// <param name="m_Index">Index.</param>
    private void ReturnPanel(int m_Index)
    {
        // A return panel uses "Play_Panel1" and names Tap_ReversePanel_Am as its handler.
        Todata.C_TapPanel[m_Index].uisTapPanel.flip = UIBasicSprite.Flip.Nothing;
        Todata.C_TapPanel[m_Index].uisTapPanel.spriteName = "Play_Panel1";
        Todata.C_TapPanel[m_Index].gbm.functionName = "Tap_ReversePanel_Am";
    }


    /// <summary>
    /// 通常のパネルに変える.
    /// </summary>
    /// <param name="m_MaxPanelCount">M max panel count.</param>
    private void ResetPanel(int m_MaxPanelCount)
    {
        // Normal panels use "Play_Panel2" with the Tap_Panel handler. Color and tap effects are
        // reset too, so nothing carries over from the last level.
        for (int i = 0;i < m_MaxPanelCount; i++)
        {
            Todata.C_TapPanel[i].uisTapPanel.flip = UIBasicSprite.Flip.Nothing;
            Todata.C_TapPanel[i].uisTapPanel.spriteName = "Play_Panel2";
            Todata.C_TapPanel[i].gbm.functionName = "Tap_Panel";
            Todata.C_TapPanel[i].uisTapPanel.color = Color.white;

            Todata.C_TapPanel[i].ToMg.InitObj();
        }
    }

    /// <summary>
    /// Returnパネルの設定.
    /// </summary>
    /// <param name="m_Index">パネルの場所.</param>
    /// <param name="m_ReverseMode">If set to <c>true</c> m_ reverse mode.</param>
    public void Select_PanelReverseMode(int m_Index, bool m_ReverseMode)
    {
        // true turns the panel into a return panel and false into a normal one; either way its
        // color goes back to white.
        if (m_ReverseMode)
        {
            Todata.C_TapPanel[m_Index].uisTapPanel.flip = UIBasicSprite.Flip.Nothing;
            Todata.C_TapPanel[m_Index].uisTapPanel.spriteName = "Play_Panel1";
            Todata.C_TapPanel[m_Index].gbm.functionName = "Tap_ReversePanel_Am";
        }
        else
        {
            Todata.C_TapPanel[m_Index].uisTapPanel.flip = UIBasicSprite.Flip.Nothing;
            Todata.C_TapPanel[m_Index].uisTapPanel.spriteName = "Play_Panel2";
            Todata.C_TapPanel[m_Index].gbm.functionName = "Tap_Panel";
        }

        Todata.C_TapPanel[m_Index].uisTapPanel.color = Color.white;
    }

    /// <summary>
    /// パネル反転アニメーション再生.
    /// </summary>
    /// <param name="m_Index">Index.</param>
    public void PanelReverseAnime(int m_Index)
    {
        Todata.C_TapPanel[m_Index].ToMg.Play_TwRote();
    }

    /// <summary>
    /// パネルをタップした時のエフェクト再生.
    /// </summary>
    /// <param name="m_Index">Index.</param>
    /// <param name="mType">If set to <c>true</c> m type.</param>
	public void Panel_Effect(int m_Index, bool mType)
    {
        // true plays the correct-tap effect and false the miss effect.
        if (mType)
        {
            Todata.C_TapPanel[m_Index].ToMg.Play_OK();
        }
        else
        {
            Todata.C_TapPanel[m_Index].ToMg.Play_NG();
        }
    }
}
