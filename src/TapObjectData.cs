/*
 * Holds an Inspector-editable array of panel entries, each grouping a GameObject with its
 * UISprite, UIButtonColor, GameButtonManager and TapObjManager references.
 */
using UnityEngine;
using System;

public class TapObjectData : MonoBehaviour
{
  

    [SerializeField]
    public TapPanelClass[] C_TapPanel;

    [Serializable]
    public class TapPanelClass
    {
        public GameObject goTapPanel;
        public UISprite uisTapPanel;
        public UIButtonColor uibcolor;
        public GameButtonManager gbm;
        public TapObjManager ToMg;
    }
}
