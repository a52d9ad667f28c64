/*
 * Base scene controller that fades a scene in on start, fades out before switching scenes,
 * registers per-scene sounds and exposes virtual hooks for subclasses. Awake turns button input
 * off. Start plays a fade-in that names SceneLoad_NewScene as its callback, which re-enables
 * buttons and runs the subclass hook. SceneLoadSetting_Next stores the target scene and plays a
 * fade-out whose callback, SceneLoad_NEXT, stops tweens, runs a hook, unloads unused assets and
 * loads that scene. Static flags keep the shared sound setup to the first Start in the process.
 */
using System;
using UnityEngine;

public enum EffectMainType
{
    TYPE_BRACK,
    TYPE_WHITE
}

public enum EffectType
{

    Brack_IN,
    White_IN,
    Brack_OUT,
    White_OUT,
}



public enum enumSoundType
{

    NoType,
    BGM,
    SE,
    VOICE
}


public class GameManager : MonoBehaviour
{

    //最初だけ音のデータをロードさせる
    static bool GameManagerInitFlg = false;
    /// <summary>
    /// AwakeFlg is static and survives scene loads, so only the first GameManager to reach Start
    /// registers the shared button SE.
    /// </summary>
    static bool AwakeFlg = false;

    static public bool GamePlayFlg = false;

    string NextLoadSceneName;

    EffectMainType EfMaintype;


    Transform tfPopUpMenuParent;
    [HideInInspector]
    public GameObject goPopUpMenu;
    string PopUpType;


    public void Awake()
    {
        Debug.Log("GameManager Awake");


        //ここでボタン押させない
        BtnActController.ButtonPushFlag(false);


        //一番最初だけ
        if (!GameManagerInitFlg)
        {
            GameManagerInitFlg = true;
        }
    }


    void Start()
    {

        Debug.Log("GameManager Start");





        SceneLoadSetting_NewScene();
        GalleryData_LoadtoSet();



        if (!AwakeFlg)
        {
            GameSoundSet("MainDataAwake");
            AwakeFlg = true;
        }




        Effect_Manager.Effect_TweeAlphaPlaySetting(true);




    }



    protected void GameSoundSet(string TypeName = "")
    {





        // An empty TypeName falls back to the loaded scene's name, so GameSoundSet() called in
        // ScenePlay selects the ScenePlay case.
        string ThisString = string.Empty != TypeName ? TypeName : Application.loadedLevelName;


        // The MainDataAwake call skips _Destroy(false). Every per-scene call makes it before
        // registering that scene's sounds.
        if ("MainDataAwake" != TypeName)
            AudioManager.Instance._Destroy(false);



        // A scene name with no case here registers no sounds.
        switch (ThisString)
        {

            case "MainDataAwake":
                AudioManager.Instance._SetData("SE_Button", enumSoundType.SE, true, 1.0f, false);
                break;
            case "SceneTop":
                AudioManager.Instance._SetData("BGM_Top", enumSoundType.BGM, false, 0.6f, true);
                AudioManager.Instance._SetData("SE_GameStart", enumSoundType.SE, false, 1.0f, false);
                break;
            case "ScenePlay":
                AudioManager.Instance._SetData("BGM_GameMain", enumSoundType.BGM, false, 0.6f, true);
                AudioManager.Instance._SetData("BGM_Results", enumSoundType.BGM, false, 0.6f, true);
                AudioManager.Instance._SetData("SE_ShutterOpen", enumSoundType.SE, false, 1.0f, false);
                AudioManager.Instance._SetData("SE_ShutterClose", enumSoundType.SE, false, 1.0f, false);
                AudioManager.Instance._SetData("SE_Great", enumSoundType.SE, false, 1.0f, false);
                AudioManager.Instance._SetData("SE_NoGreat", enumSoundType.SE, false, 1.0f, false);
                break;
        }



    }

    public static void Brack_IN()
    {
        Effect_Manager.Effect_Play(EffectType.Brack_IN, true, true);

    }

    public static void Brack_OUT()
    {
        Effect_Manager.Effect_Play(EffectType.Brack_OUT, true, true);
    }



    //Start内
    private void SceneLoadSetting_NewScene()
    {




        // EfMaintype is private and not serialized, so on a fresh component it holds TYPE_BRACK,
        // the first enum value, unless it is set before Start.
        switch (EfMaintype)
        {

            case EffectMainType.TYPE_BRACK:
                // The string literal matches the private method SceneLoad_NewScene, so renaming
                // that method means changing this string too.
                Effect_Manager.Effect_Play(EffectType.Brack_IN, true, gameObject, "SceneLoad_NewScene", false);
                break;
            case EffectMainType.TYPE_WHITE:
                Effect_Manager.Effect_Play(EffectType.White_IN, true, gameObject, "SceneLoad_NewScene", false);
                break;

        }
    }






    //エフェクトが終わった時にコールバックされたときしか呼ばれてない
    private void SceneLoad_NewScene()
    {

        Vi_SceneLoad_NewScene();
        BtnActController.ButtonPushFlag(true);
    }



    protected virtual void Vi_SceneLoad_NewScene()
    {





    }








    /// <summary>
    /// The scene name is stored before the fade-out starts because SceneLoad_NEXT reads
    /// NextLoadSceneName only when the effect finishes.
    /// </summary>
    public void SceneLoadSetting_Next(EffectMainType m_EfMaintype, string m_NextLoadSceneName)
    {
        NextLoadSceneName = m_NextLoadSceneName;
        EfMaintype = m_EfMaintype;



        switch (m_EfMaintype)
        {

            case EffectMainType.TYPE_BRACK:
                Effect_Manager.Effect_Play(EffectType.Brack_OUT, false, gameObject, "SceneLoad_NEXT", true);
                break;
            case EffectMainType.TYPE_WHITE:
                Effect_Manager.Effect_Play(EffectType.White_OUT, false, gameObject, "SceneLoad_NEXT", true);
                break;

        }


    }



    //エフェクトが終わった時にコールバックされる
    private void SceneLoad_NEXT()
    {

        // Tweens stop and the hook runs before assets are unloaded and the scene changes.
        // AppSceneLoad.SceneLoad then records the current scene as the old one.
        iTween.Stop();
        App_MainManager.Instance.ALLDataReset();



        //派生クラス用関数
        Vi_Init_NextSceneLoad();
        //あんろーどあせっつ
        Resources.UnloadUnusedAssets();
        
        AppSceneLoad.SceneLoad(NextLoadSceneName);
    }





    protected virtual void Vi_Init_NextSceneLoad()
    {
    }





    /// <summary>
    /// Returns without touching button input when no object tagged EffectPanel exists. Otherwise it
    /// caches that object's transform as the popup parent and re-enables buttons.
    /// </summary>
    protected void WindowPopUpMenuOPEN(string Type)
    {


        if (null == GameObject.FindGameObjectWithTag("EffectPanel"))
        {
            return;
        }

        tfPopUpMenuParent = GameObject.FindGameObjectWithTag("EffectPanel").transform;




        BtnActController.ButtonPushFlag(true);



    }





    /// <summary>
    /// Destroys any open popup, re-enables buttons, then passes Type on to the subclass hook.
    /// </summary>
    private void WindowPopUpMenuCLOSE(string Type)
    {

        WindowPopUpMenuObjDestroy();
        BtnActController.ButtonPushFlag(true);


        GameManager_WindowPopUpMenuCLOSE(Type);
    }





    protected virtual void GameManager_WindowPopUpMenuCLOSE(string m_PopUpType)
    {


    }






    private void WindowPopUpMenuObjDestroy()
    {
        // Clearing goPopUpMenu makes a second call skip both the destroy and the asset unload.
        if (null != goPopUpMenu)
        {
            Destroy(goPopUpMenu);
            goPopUpMenu = null;
            //未使用アセットの開放
            Resources.UnloadUnusedAssets();
        }
    }






    /// <summary>
    /// Same cleanup as WindowPopUpMenuCLOSE, but no subclass hook is called.
    /// </summary>
    private void GallaryInfo_PopUpCLOSE()
    {
        WindowPopUpMenuObjDestroy();

        BtnActController.ButtonPushFlag(true);
    }






    public void GalleryData_LoadtoSet()
    {
    }
    
}
