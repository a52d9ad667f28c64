/*
 * Plays the title screen and what it leads to, starting from a fresh save folder each time. Covers
 * the saved high score label, interstitial counts, the sound toggle, mail, help, ranking, review
 * and share links, banners per screen and screen size, leaderboard scores, the player level, and
 * scene loading. URLs and shared text are checked in the console output or in SocialConnector's
 * last values, and ad state in AdsManager.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class TitleTests
    {
        [Fact]
        public void TitleShowsTheSavedHighScoreAndAnInterstitialOnlyOnReturn()
        {
            Install();
            // The flush writes the saved score before start, so the title reads 7 and shows it as
            // 07.
            PreviewLabs.PlayerPrefs.SetInt("Normal_HighScore", 7);
            PreviewLabs.PlayerPrefs.Flush();
            Assert.Contains("play BGM_Top", Start());
            Assert.Equal("ハイスコア\n(通常モード)\n07", Text("Label_HighScore"));
            Assert.Equal(0, AdsManager.instance.IntersCount);
            // The 12 s wait ends the endless run; the interstitial only counts on the return to
            // the title.
            Play("click Btn_Endless", "wait 1", "click StartWall", "wait 12", "click Btn_Title", "wait 1");
            Assert.Equal(1, AdsManager.instance.IntersCount);
        }

        [Fact]
        public void SettingsToggleTheSoundAndSendMail()
        {
            Install();
            Start("click Btn_Setting");
            // At full volume the OFF icon shows; each click swaps the icons and sets the volume to
            // 0 or back to 1.
            Assert.True(Shown("Icon_SoundOFF"));
            Assert.False(Shown("Icon_SoundON"));
            Play("click Btn_Sound");
            Assert.Equal(0, AudioListener.volume);
            Assert.True(Shown("Icon_SoundON"));
            Assert.False(Shown("Icon_SoundOFF"));
            Play("click Btn_Sound");
            Assert.Equal(1, AudioListener.volume);
            Assert.True(Shown("Icon_SoundOFF"));
            // The mail link goes out through OpenURL, which prints it to the console.
            Assert.Contains("OpenURL mailto:support@example.com?subject=[問い合わせ:", Play("click Btn_Mail"));
            Play("click Btn_SettingClose", "click Btn_Help");
            Assert.False(Shown("Popup_Setting"));
            Assert.True(Shown("Popup_Help"));
            Play("click Btn_HelpClose");
            Assert.False(Shown("Popup_Help"));
        }

        [Fact]
        public void RankingSharingAndReview()
        {
            Install();
            Start("click Btn_Ranking");
            Assert.Equal(1, LobiManager.Instance.PresentCount);
            Assert.Contains("OpenURL market://details?id=com.example.game", Play("click Btn_Review"));

            // The 0.1 s wait lets the share complete before its text and image are read.
            Play("click Btn_Share", "wait 0.1");
            Assert.Equal("クリアしたよ\t [Android]market://details?id=com.example.game #樹海で祝い ", SocialConnector.LastText);
            string picture = Path.Combine(Application.dataPath, "assets/SocialConnectorTexture/Clear9_1.png");
            // The shared file must match the clear picture byte for byte.
            Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(SocialConnector.LastImagePath));

            SocialConnector.LastText = null;
            string dataPath = Application.dataPath;
            // An empty data folder has no picture, so nothing is shared, yet SNSshareFlg is still
            // set; the finally restores the path for later steps.
            Application.dataPath = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Play("click Btn_Share", "wait 0.1");
            }
            finally
            {
                Application.dataPath = dataPath;
            }
            Assert.Null(SocialConnector.LastText);
            Assert.True(SocialManager.Instance.SNSshareFlg);

            // After a scored run, the share text carries the score, here 0.
            Play("click Btn_Normal", "wait 1", "click StartWall", "wait 32", "click Btn_Share", "wait 0.1");
            Assert.StartsWith("クリアしたよスコア：0祝\t [Android]", SocialConnector.LastText);
        }

        [Fact]
        public void AdsFollowTheScreensAndThePurchase()
        {
            Install();
            Start("click Btn_Normal", "wait 1");
            // Before a run starts, the play screen shows banner 1 and the native icon.
            Assert.True(AdsManager.instance.Banner[1]);
            Assert.True(AdsManager.instance.NativeIcon);
            Play("background", "foreground");
            Assert.Equal(1, AdsManager.instance.IntersCount);
            // Coming back from the background mid-run adds no interstitial; the end screen swaps
            // banner 1 for banner 2.
            Play("click StartWall", "wait 1.1", "background", "foreground", "click Btn_Resume", "wait 32");
            Assert.Equal(1, AdsManager.instance.IntersCount);
            Assert.True(AdsManager.instance.Banner[2]);
            Assert.False(AdsManager.instance.Banner[1]);
            // With ShowIntersView set, the next round trip adds none and the one after it adds
            // one.
            AdsViewSeting.Instance.ShowIntersView = true;
            Play("background", "foreground");
            Assert.Equal(1, AdsManager.instance.IntersCount);
            Play("background", "foreground");
            Assert.Equal(2, AdsManager.instance.IntersCount);

            Play("click Btn_Title", "wait 1");
            Assert.True(AdsManager.instance.Banner[1]);
            Assert.False(AdsManager.instance.NativeIcon);
            // With AdsViewFlg off, the play screen shows no banners and no native icon.
            AdsManager.instance.AdsViewFlg = false;
            Play("click Btn_Normal", "wait 1");
            Assert.Equal(new[] { false, false, false }, AdsManager.instance.Banner);
            Assert.False(AdsManager.instance.NativeIcon);

            // A 768 by 1024 screen keeps banner 1 but drops the native icon; the finally restores
            // 1080 by 1920.
            Screen.width = 768;
            Screen.height = 1024;
            try
            {
                Install();
                Start("click Btn_Normal", "wait 1");
            }
            finally
            {
                Screen.width = 1080;
                Screen.height = 1920;
            }
            Assert.True(AdsManager.instance.Banner[1]);
            Assert.False(AdsManager.instance.NativeIcon);
        }

        [Fact]
        public void GameCenterSignsInAndGivesReportedScoresBack()
        {
            Install();
            string log = Start();
            Assert.Contains("leaderboard Ranking_NormalHighScore loaded", log);
            Assert.Contains("leaderboard Ranking_EndlessHighScore loaded", log);
            // A score reported to leaderboard 1 is read back unchanged.
            SocialGameCenter.ReportScore(1, 42);
            Assert.Equal(42, SocialGameCenter.LoadScores(1));
        }

        [Fact]
        public void PlayerExperienceShowsLevelOneAndAnEmptyBar()
        {
            Install();
            Start();
            Assert.Equal("1", Text("Label_UserLevel"));
            Assert.Equal(0, GameObject.Find("Bar_Experience").GetComponent<UISlider>().value);
        }

        [Fact]
        public void SceneLoadWaitsForTheFadeOutAndRecordsTheScenes()
        {
            Install();
            Start();
            // A fade to ScenePlay still shows SceneTop after 0.4 s and loads ScenePlay by 0.6 s,
            // recording both scene names.
            GameObject.Find("TopScene").GetComponent<TopSceneController>().SceneLoadSetting_Next(EffectMainType.TYPE_BRACK, "ScenePlay");
            Play("wait 0.4");
            Assert.Equal("SceneTop", Application.loadedLevelName);
            Assert.True(Shown("Fade_Brack"));
            Play("wait 0.2");
            Assert.Equal("ScenePlay", Application.loadedLevelName);
            Assert.Equal("SceneTop", AppSceneLoad.OldLoadString);
            Assert.Equal("ScenePlay", AppSceneLoad.NextLoadString);
        }
    }
}
