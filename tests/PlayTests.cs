/*
 * Plays the game through the Game helpers (a fresh save folder, then typed commands such as click,
 * wait, background and foreground) and checks labels, shown objects, sounds printed to the
 * console, and manager state. Each test's Play calls build on the state the previous calls left,
 * so the order of the steps matters. Normal mode is checked with a 30 second clock and endless
 * mode with a per-level clock. The tests also cover pausing, retry and effect layering.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class PlayTests
    {
        [Fact]
        public void NormalRunScoresCostsTimeEndsAndSavesTheHighScore()
        {
            Install();
            Start("click Btn_Normal", "wait 1");
            Assert.Equal("30", Text("Label_ElapsedTime"));
            // Before the start wall opens, the clock holds at 30 even after another second.
            Play("wait 1");
            Assert.Equal("30", Text("Label_ElapsedTime"));

            // Opening the start wall starts the clock; the 1.1 s wait lets the opening finish.
            Assert.Contains("play SE_ShutterOpen", Play("click StartWall", "wait 1.1"));
            Assert.True(Clock() < 30);

            // Exactly one panel carries the flipped sprite; Single fails otherwise.
            string panel = Panels("Play_Panel1").Single();
            Assert.Contains("play SE_Great", Play("click " + panel));
            Assert.Equal("01", Text("Label_TapPanel"));
            // Until the 1.1 s flip ends, no panel is flipped, and a tap on another panel costs
            // nothing.
            Assert.Empty(Panels("Play_Panel1"));
            Assert.DoesNotContain("SE_NoGreat", TapOther());
            Play("wait 1.1");
            Assert.Single(Panels("Play_Panel1"));

            float clock = Clock();
            Assert.Contains("play SE_NoGreat", TapOther());
            Assert.Equal("-1", Text("Label_TimeEf"));
            // A wrong tap takes one second, plus one Engine.Step, off the clock, compared to two
            // decimals.
            Assert.Equal(clock - 1 - Engine.Step, Clock(), 2);
            Play("wait 1");
            Assert.False(Shown("Label_TimeEf"));

            // While paused, taps change neither the flipped panel nor the score.
            Assert.Contains("play SE_Button", Play("click Btn_Pause"));
            TapOther();
            Play("click " + Panels("Play_Panel1").Single());
            Assert.Equal("01", Text("Label_TapPanel"));
            // Thirty seconds after resuming, the clock has run out and the end screen shows.
            Play("click Btn_Resume", "wait 30");

            Assert.Equal("0:00", Text("Label_ElapsedTime"));
            Assert.Equal("01", Text("Label_EndScore"));
            Assert.Equal("01", Text("Label_HighScore"));
            Assert.True(Shown("HighScore_Director"));
            Assert.Equal(1, LobiManager.Instance.Rankings["Ranking_NormalHighScore"]);
            // Zeroing the in-memory score and reloading proves that the high score of 1 was saved.
            App_MainManager.Instance.NormalHighScore = 0;
            App_MainManager.Instance.LoadALLData();
            Assert.Equal(1, App_MainManager.Instance.NormalHighScore);
        }

        [Fact]
        public void ATiedScoreIsNoNewHighScore()
        {
            StartPlaying("Normal");
            // A 32 s wait outlasts the clock with no taps, so the score of 0 only ties the new
            // install's high score.
            Play("wait 32");
            Assert.Equal("00", Text("Label_EndScore"));
            Assert.False(Shown("HighScore_Director"));
            Assert.Empty(LobiManager.Instance.Rankings);
        }

        [Fact]
        public void LevelsGrowTheGridAndShortenTheEndlessClock()
        {
            Install();
            Start("click Btn_Endless", "wait 1");
            // The endless clock starts at 10 - (0 + 1) * 0.2 = 9.8, which the label shows as 9:80.
            Assert.Equal("9:80", Text("Label_ElapsedTime"));
            // With 3 as the second argument, three panels show the flipped sprite; the call with 1
            // leaves the single flipped panel the loop needs.
            GameMainManager.Instance.Instance_RPanel(0, 3);
            Assert.Equal(3, Panels("Play_Panel1").Length);
            GameMainManager.Instance.Instance_RPanel(0, 1);
            Play("click StartWall", "wait 1.1");
            TapOther();
            for (int level = 1; level < 46; level++)
            {
                TapFlipped();
                // For example, level 3 is still Grid0, level 4 is Grid1, level 14 is Grid2, and
                // level 24 onward is Grid3.
                string grid = level < 4 ? "Grid0" : level < 14 ? "Grid1" : level < 24 ? "Grid2" : "Grid3";
                Assert.Equal(grid, new[] { "Grid0", "Grid1", "Grid2", "Grid3" }.Single(Shown));
                // Level 1 refills to 9.6; from level 44 on, 10 - 45 * 0.2 = 1 is the floor of one
                // second.
                float full = System.Math.Max(1, 10 - (level + 1) * 0.2f);
                Assert.InRange(Clock(), full - 0.2f, full);
            }
            Assert.Equal("45", Text("Label_TapPanel"));
        }

        [Fact]
        public void PauseStopsTheClockAndBackgroundPausesOnlyARunUnderWay()
        {
            Install();
            Start("click Btn_Normal", "wait 1", "background", "foreground");
            Assert.False(Shown("Popup_Suspend"));
            Play("click StartWall", "wait 1.1", "click Btn_Pause");
            float clock = Clock();
            Play("wait 2");
            Assert.Equal(clock, Clock());
            Play("click Btn_Resume", "wait 1");
            // One second after resuming, the clock has dropped by about one second.
            Assert.InRange(Clock(), clock - 1.1f, clock - 0.9f);
            clock = Clock();
            // Backgrounding mid-run opens the suspend popup, and the clock does not move across
            // the 2 s.
            Play("background", "wait 2", "foreground");
            Assert.True(Shown("Popup_Suspend"));
            Assert.Equal(clock, Clock());
        }

        [Fact]
        public void RetryKeepsTheModeAndTitleReturnsWithOneAppMain()
        {
            StartPlaying("Endless");
            // An 11 s wait outlasts the 9.8 s endless clock; retry must bring back the endless
            // header and info.
            Play("wait 11", "click Btn_Retry", "wait 1");
            Assert.Equal("Play_Endless_back", GameObject.Find("Header_Frame").GetComponent<UISprite>().spriteName);
            Assert.True(Shown("Info_Endless"));
            Play("click StartWall", "wait 12", "click Btn_Title", "wait 1");
            Assert.Equal("SceneTop", Application.loadedLevelName);
            // Returning to the title must leave exactly one App_MainManager, not a second copy.
            Assert.Single(Engine.Objects, go => go.GetComponent<App_MainManager>() != null);
        }

        [Fact]
        public void EffectRenderersTakeTheirLayerAndOrder()
        {
            StartPlaying("Normal");
            Assert.All(GameObject.Find("Kira").GetComponents<Renderer>(), renderer =>
            {
                Assert.Equal("Effect", renderer.sortingLayerName);
                Assert.Equal(10, renderer.sortingOrder);
            });
        }
    }
}
