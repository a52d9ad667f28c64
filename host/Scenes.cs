/*
 * Builds the two scenes in code for the host: Register gives Engine.Scenes one builder per scene
 * name, and each builder creates the objects, adds the game's components and fills their fields by
 * reflection through Set, as loading a scene file would. The small helpers stack: Go makes an
 * object, Sprite and Button dress it, Btn does all three, while Tween, Anim, Event and SendOnEvent
 * set up the timed chains whose finish messages drive play. Builders run inside Engine.Load while
 * its building flag is set, so no Awake is sent until the whole scene exists and every field is
 * filled.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The game's two scenes, built from its classes as the scene files hold them.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // The keys are the names Engine.Load and Application.LoadLevel are called with;
            // Program starts with SceneTop.
            Engine.Scenes["SceneTop"] = BuildTop;
            Engine.Scenes["ScenePlay"] = BuildPlay;
        }

        static GameObject Go(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            // A null parent makes a root, and Engine.Load destroys only roots that are not kept,
            // taking their children with them.
            go.transform.parent = parent?.transform;
            go.SetActive(active);
            return go;
        }

        /// <summary>Sets fields, public or serialized private, by name and value pairs, as the scene loader does.</summary>
        static T Set<T>(T target, params object[] pairs)
        {
            // pairs alternate field name and value, so Set(x, "TargetObj", t, "functionName", "f")
            // sets two fields.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                FieldInfo field = null;
                // Walks from the object's own class up through its bases, because GetField with
                // NonPublic does not return private fields declared in a base class; a name found
                // on no class ends the walk at null and throws NullReferenceException.
                for (Type t = target.GetType(); field == null; t = t.BaseType)
                    field = t.GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                field.SetValue(target, pairs[i + 1]);
            }
            return target;
        }

        /// <summary>
        /// game true ties the button to BtnActController.GameButtonFlg and, in GameButtonManager,
        /// skips the SE_Button sound that app buttons play.
        /// </summary>
        static GameButtonManager Button(GameObject go, GameObject target, string function, int argument = 0, bool game = false) =>
            Set(go.AddComponent<GameButtonManager>(), "TargetObj", target, "functionName", function, "intArgument", argument, "GameButton", game);

        /// <summary>A placeholder sprite named after its object.</summary>
        static GameObject Sprite(GameObject go)
        {
            go.AddComponent<UISprite>().spriteName = go.name;
            return go;
        }

        static GameButtonManager Btn(string name, GameObject parent, GameObject target, string function, int argument = 0) =>
            Button(Sprite(Go(name, parent)), target, function, argument);

        static UILabel Label(string name, GameObject parent = null) => Go(name, parent).AddComponent<UILabel>();

        static T Tween<T>(GameObject go, GameObject receiver = null, string call = null, bool playing = false) where T : UITweener
        {
            T tween = go.AddComponent<T>();
            tween.eventReceiver = receiver;
            tween.callWhenFinished = call;
            // Left disabled the tween waits for Play, since the engine updates only enabled
            // behaviours; playing true starts it once its object is active.
            tween.enabled = playing;
            return tween;
        }

        static Animation Anim(GameObject go, float length, params AnimationEvent[] events)
        {
            Animation animation = go.AddComponent<Animation>();
            animation.clip = new AnimationClip { length = length, events = events };
            return animation;
        }

        static AnimationEvent Event(float time, string function, string parameter = null) =>
            new AnimationEvent { time = time, functionName = function, stringParameter = parameter };

        static Animation_EvenMin SendOnEvent(GameObject go, GameObject target, string function) =>
            Set(go.AddComponent<Animation_EvenMin>(), "TargetObj", target, "functionName", function);

        static void EffectPanel()
        {
            // Both builders call this because each scene load destroys the previous panel;
            // Effect_Manager.Instance then finds its cached instance equal to null and looks up
            // the new one.
            GameObject panel = Go("EffectPanel");
            panel.tag = "EffectPanel";
            UISprite Fade(string name, Color color)
            {
                // The fade sprites start inactive with a stopped TweenAlpha; Effect_Manager turns
                // them on when a fade plays.
                UISprite sprite = Go(name, panel, false).AddComponent<UISprite>();
                sprite.color = color;
                Tween<TweenAlpha>(sprite.gameObject);
                return sprite;
            }
            Set(panel.AddComponent<Effect_Manager>(), "uis_Fade_Brack", Fade("Fade_Brack", Color.black), "uis_Fade_White", Fade("Fade_White", Color.white));
        }

        static void BuildTop()
        {
            GameObject app = Go("AppMain");
            app.AddComponent<App_MainManager>();
            app.AddComponent<GameManager>();
            app.AddComponent<AudioManager>();
            app.AddComponent<AdsManager>();
            app.AddComponent<AdsViewSeting>();
            Set(app.AddComponent<SocialManager>(), "Android_URL", "market://details?id=com.example.game",
                "iOS_URL", "itms-apps://itunes.apple.com/app/id000000000", "email", "support@example.com");
            app.AddComponent<LobiManager>();
            app.AddComponent<SocialGameCenter>();
            app.AddComponent<TextureFilter>();

            EffectPanel();

            GameObject top = Go("TopScene");
            TopSceneController controller = top.AddComponent<TopSceneController>();
            top.AddComponent<BtnActController>();
            // Each pair gives a button name and the message it sends to the TopScene object's
            // components.
            foreach (string[] b in new[] {
                new[] { "Btn_Normal", "AppLoadStart_Normal" }, new[] { "Btn_Endless", "AppLoadStart_Endless" },
                new[] { "Btn_Ranking", "Coll_Ranking" }, new[] { "Btn_Share", "call_SNS" }, new[] { "Btn_Review", "callReview" },
                new[] { "Btn_Video", "callVideoApp" }, new[] { "Btn_Setting", "PupUpSetting_Open" }, new[] { "Btn_Help", "PupUpHelp_Open" } })
                Btn(b[0], null, top, b[1]);

            // The popups start inactive, so GameObject.Find and the click command cannot reach
            // their buttons until something activates them.
            GameObject setting = Go("Popup_Setting", null, false);
            Btn("Btn_Sound", setting, top, "SoundSetting_Click");
            Btn("Btn_Mail", setting, app, "Call_Mall");
            Btn("Btn_SettingClose", setting, top, "PupUpSetting_Close");
            GameObject help = Go("Popup_Help", null, false);
            Btn("Btn_HelpClose", help, top, "PupUpHelp_Close");
            Set(controller, "uil_HighScore", Label("Label_HighScore"), "Popup_Setting", setting,
                "go_SoundOFF", Sprite(Go("Icon_SoundOFF", setting)), "go_SoundON", Sprite(Go("Icon_SoundON", setting)), "Popup_Help", help);

            GameObject experience = Go("PlayerExperience");
            Set(experience.AddComponent<PlayerExperience>(), "uil_Text_UserLevel", Label("Label_UserLevel", experience),
                "uis_Bar_Color", Go("Bar_Experience", experience).AddComponent<UISlider>());

            GameObject blur = Go("Sprite_Blur");
            blur.AddComponent<UISprite>().material = new Material { mainTexture = new Texture2D(16, 16) };
            blur.AddComponent<TextureFilter_Test>();
        }

        static ReturnPanelManager Grid(int number, GameObject field, GameObject main)
        {
            GameObject grid = Go("Grid" + number, field, false);
            TapObjectData data = grid.AddComponent<TapObjectData>();
            // A grid of number n holds (n + 2) squared panels: Grid0 has 4, Grid1 9, Grid2 16 and
            // Grid3 25.
            data.C_TapPanel = new TapObjectData.TapPanelClass[(number + 2) * (number + 2)];
            for (int i = 0; i < data.C_TapPanel.Length; i++)
            {
                GameObject panel = Go("Panel" + number + "_" + i, grid);
                GameObject ok = Go("Ef_OK", panel, false), ng = Go("Ef_NG", panel, false), kira = Go("Kira", panel);
                ParticleSystem particle = kira.AddComponent<ParticleSystem>();
                kira.AddComponent<Renderer>();
                Set(kira.AddComponent<NGUI_Render>(), "layerName", "Effect", "orderInLayer", 10);
                data.C_TapPanel[i] = new TapObjectData.TapPanelClass
                {
                    goTapPanel = panel,
                    uisTapPanel = panel.AddComponent<UISprite>(),
                    uibcolor = panel.AddComponent<UIButtonColor>(),
                    gbm = Button(panel, main, null, i, true),
                    ToMg = Set(panel.AddComponent<TapObjManager>(), "TargetObj", main, "functionName", "Tap_ReversePanel", "intArgument", i,
                        "goEf_OK", ok, "tsEf_OK", Tween<TweenScale>(ok), "goEf_NG", ng, "tsEf_NG", Tween<TweenScale>(ng),
                        "TwRote", Tween<TweenRotation>(panel, panel, "PanelClick"), "Particle_Kira", particle),
                };
            }
            return Set(grid.AddComponent<ReturnPanelManager>(), "Todata", data);
        }

        static void BuildPlay()
        {
            EffectPanel();

            GameObject main = Go("GameMain");
            GameMainManager manager = main.AddComponent<GameMainManager>();
            main.AddComponent<BtnActController>();

            UISprite header = Go("Header_Frame").AddComponent<UISprite>();
            UILabel elapsed = Label("Label_ElapsedTime"), highScore = Label("Label_HighScore"), tapPanel = Label("Label_TapPanel");
            UISlider bar = Go("Bar_Play").AddComponent<UISlider>();

            GameObject field = Go("Field");

            GameObject startView = Go("StartView");
            GameObject[] info = { Sprite(Go("Info_Normal", startView)), Sprite(Go("Info_Endless", startView)) };
            GameObject wall = Sprite(Go("StartWall", startView));
            // Both events sit at the clip's 1 s end, so they fire in the frame the clip reaches
            // its length, Call_SendMessage before Call_ObjActive.
            Animation wallAnimation = Anim(wall, 1f, Event(1f, "Call_SendMessage"), Event(1f, "Call_ObjActive"));
            SendOnEvent(wall, main, "GamePLayStart");
            Set(wall.AddComponent<Animation_Enable>(), "TargetObj", wall, "bEnable", false);
            // The wall is also a game button, so a tap on it sends GamePLay_WallTAP with 0 to
            // GameMain.
            Button(wall, main, "GamePLay_WallTAP", 0, true);

            GameObject playView = Go("PlayView");
            // GamePause gets 1 from this pause button and 2 from the resume button below.
            Btn("Btn_Pause", playView, main, "GamePause", 1);
            GameObject rote = Go("PanelRote", playView);
            // Over the 0.5 s clip PlaySE with SE_ShutterOpen goes out at the start and
            // Call_SendMessage at the end, both to PanelRote's own components.
            Animation roteAnimation = Anim(rote, 0.5f, Event(0f, "PlaySE", "SE_ShutterOpen"), Event(0.5f, "Call_SendMessage"));
            SendOnEvent(rote, main, "Tap_ReverseAnimeAwake");

            GameObject suspend = Go("Popup_Suspend", null, false);
            Btn("Btn_Resume", suspend, main, "GamePause", 2);

            GameObject timeEffect = Go("Label_TimeEf", null, false);
            UILabel timeLabel = timeEffect.AddComponent<UILabel>();
            UITweener[] timeTweens = { Tween<TweenScale>(timeEffect, timeEffect, "Tween_Reset") };
            TweenEvent timeEvent = Set(timeEffect.AddComponent<TweenEvent>(), "uiTween", timeTweens);

            // Grid(0) to Grid(3), so each grid's number is also its index in RP_Manager.
            ReturnPanelManager[] grids = Enumerable.Range(0, 4).Select(g => Grid(g, field, main)).ToArray();

            GameObject endWall = Go("EndWall", null, false);
            Animation endAnimation = Anim(endWall, 1f, Event(1f, "Call_SendMessage"));
            SendOnEvent(endWall, main, "GameEnd_MoveWallEnd");

            GameObject result = Go("ResultView", null, false);
            UILabel endScore = Label("Label_EndScore", result);
            GameObject director = Sprite(Go("HighScore_Director", result, false));
            // This tween is enabled but updates only once ResultView is active; after its 0.5 s
            // duration, 16 frames of 1/32 s, it sends GameEnd_HighScoreView to GameMain.
            Tween<TweenScale>(result, main, "GameEnd_HighScoreView", true);
            Btn("Btn_Retry", result, main, "AppLoadStart_ReStart");
            Btn("Btn_Title", result, main, "AppLoadTitle");
            Btn("Btn_Share", result, main, "SNS_SocialPush");
            Btn("Btn_Ranking", result, main, "Coll_Ranking");

            // Views go in one-element arrays to suit array fields, and every name must match the
            // field's spelling exactly, or Set throws.
            Set(manager, "RP_Manager", grids, "go_ModeStartInfo", info, "uis_Heder_Frame", header,
                "go_GameStartView", new[] { startView }, "go_GamePlayView", new[] { playView }, "go_GameEndView", new[] { result },
                "go_ALLView", field, "PupUp_Suspende", suspend, "am_GameStartWall", wallAnimation,
                "am_GamePlayPanelRote", roteAnimation, "am_GameEndWall", endAnimation, "uil_ElapsedTime", elapsed,
                "uil_HighScore", highScore, "uil_TapPanel", tapPanel, "uil_EndScore", endScore, "goHighScore_Director", director,
                "uis_PlayBar", bar, "uil_Text_TimeEf", timeLabel, "TwEv_Text_TimeEf", timeEvent);
        }
    }
}
