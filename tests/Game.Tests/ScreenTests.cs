/*
 * Checks single screens and popups, each opened on its own after a plain launch, either through
 * ViewTools and the view manager or by dispatching the event the screen listens for. Views and
 * Warning are looked up on each use, because SceneTest drops the singletons before every test and
 * a cached instance would belong to the previous one. Click here only sends OnClick and runs no
 * frames, so checks made right after it see only what OnClick itself changed; waits are added by
 * the tests with PlayerLoop.Run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScreenTests : SceneTest
    {
        static ViewModuleManager Views
        {
            get { return Singleton<ViewModuleManager>.GetSingleton(); }
        }

        static WarningViewModule Warning
        {
            get { return Views.GetViewModule<WarningViewModule>(ViewNames.WARNING_VIEW); }
        }

        static void Boot()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
        }

        static string Text(string name)
        {
            // Throws if the object is gone, so a Text call also asserts that the label is shown.
            return GameObject.Find(name).GetComponent<UILabel>().text;
        }

        static void Click(string name)
        {
            GameObject.Find(name).SendMessage("OnClick");
        }

        [Fact]
        public void ATipShowsItsTextAndGoesAway()
        {
            Boot();
            ViewTools.ShowTips("hello", Color.red);
            Assert.Equal("hello", Text("lbl_tips"));
            PlayerLoop.Run(2.5f);
            Assert.Null(GameObject.Find("lbl_tips"));
        }

        [Fact]
        public void TheConfirmBoardAnswersAndClosesItselfWhenAutoClose()
        {
            Boot();
            string answer = null;
            // The last argument asks the board to close itself, which the missing
            // Group_ConfirmBoard after btn_Yes confirms.
            Warning.SpawnConfirmBoard("T", "D", "Y", "N", () => answer = "yes", () => answer = "no", true);
            Assert.Equal("D", Text("lbl_tips"));
            Click("btn_Yes");
            Assert.Equal("yes", answer);
            Assert.Null(GameObject.Find("Group_ConfirmBoard"));
        }

        [Fact]
        public void AnAchievementPopsUpOncePerGrade()
        {
            Boot();
            RevertMap.m_iCurrentLevelUp = 1;
            TriggerAchievement trigger = new GameObject("Achievement").AddComponent<TriggerAchievement>();
            // The trigger is built from the same JSON a level file holds.
            trigger.Read("{\"level\":1,\"enumType\":3,\"achievementType\":1}");
            trigger.TriggerEnter((Ball)null);
            // A second entry into the trigger must add no second effect: one child is expected
            // below.
            trigger.TriggerEnter((Ball)null);
            Assert.Equal(1, GameObject.Find("GroundEffectAchievement").transform.childCount);
            Assert.Equal("UIEffect_Great(Clone)", GameObject.Find("GroundEffectAchievement").transform.GetChild(0).name);
        }

        [Fact]
        public void TheCountdownShowsEachSecondThenCallsBack()
        {
            Boot();
            bool done = false;
            ViewTools.Countdown(2, () => done = true);
            Assert.Equal("Axis2", GameObject.Find("Group_Countdown").GetComponentInChildren<UISprite>().spriteName);
            // The 0.1 s margin lets the one-second step pass before the sprite is checked: Axis2
            // at the start, Axis1 after it, and the callback by 2.1 s.
            PlayerLoop.Run(1.1f);
            Assert.Equal("Axis1", GameObject.Find("Group_Countdown").GetComponentInChildren<UISprite>().spriteName);
            PlayerLoop.Run(1f);
            Assert.True(done);
            Assert.Null(GameObject.Find("Group_Countdown"));
        }

        [Fact]
        public void TheComingSoonWarningCloses()
        {
            Boot();
            Views.OpenView(ViewNames.WarningComingSoonView);
            Click("CloseBtn");
            Assert.False(Views.IsOpened(ViewNames.WarningComingSoonView));
        }

        [Fact]
        public void TheRateUsPromptOpensTheStorePage()
        {
            Boot();
            Views.OpenView(ViewNames.Setting_ScriptModule);
            Click("btn_Score");
            Assert.Equal(LanguageManager.GetInfoByID(21), Text("gotolabel"));
            // The host writes OpenURL calls to the console, so output is caught in a StringWriter
            // around the click and the original writer is put back at once.
            StringWriter log = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(log);
            Click("gotobutton");
            Console.SetOut(stdout);
            Assert.False(Views.IsOpened(ViewNames.TOSCORE));
            Assert.StartsWith("OpenURL: https://", log.ToString());
        }

        [Fact]
        public void AReportOpensThroughItsEventAndRestartOpensThePlayView()
        {
            Boot();
            // The score is under the best, so no newbest mark is expected.
            ReportData data = new ReportData { score = 12, bestScore = 30, starNum = 2 };
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventNameList.ViewReportOpen, data));
            Assert.Equal("12", Text("ScoreNumber"));
            Assert.Equal("30", Text("BestNumber"));
            Assert.Null(GameObject.Find("newbest"));
            Click("Restart");
            Assert.False(Views.IsOpened(ViewNames.REPORT_VIEW));
            Assert.True(Views.IsOpened(ViewNames.PLAY_VIEW));
        }

        [Fact]
        public void ThePlayViewPausesAndResumesAfterThreeSeconds()
        {
            Boot();
            Views.OpenView(ViewNames.PLAY_VIEW);
            Click("PauseSprite");
            Click("ContinueSprite");
            // Two seconds into the three-second count the pause button is still hidden; at 3.5 s
            // it is back and the count's label is gone.
            PlayerLoop.Run(2f);
            Assert.Null(GameObject.Find("PauseSprite"));
            PlayerLoop.Run(1.5f);
            Assert.NotNull(GameObject.Find("PauseSprite"));
            Assert.Null(GameObject.Find("TimeLabel"));
        }

        /// <summary>
        /// Counts every event delivered to it, for the ContinueGame subscription below.
        /// </summary>
        class Heard : EventObserver
        {
            public int count;

            public void HandleEvent(EventObject eventObject)
            {
                count++;
            }
        }

        [Fact]
        public void HomeDuringThePlayViewsCountdownResumesNothing()
        {
            Boot();
            Heard continued = new Heard();
            Singleton<EventSystem>.GetSingleton().SubscribeEvent(EventTypeEnum.ContinueGame.ToInt(), continued);
            Views.OpenView(ViewNames.PLAY_VIEW);
            Click("PauseSprite");
            Click("ContinueSprite");
            // Home is clicked one second into the count, and three more seconds run past where the
            // count would have ended.
            PlayerLoop.Run(1f);
            Click("HomeSprite");
            PlayerLoop.Run(3f);
            Assert.False(Views.IsOpened(ViewNames.PLAY_VIEW));
            Assert.Equal(0, continued.count);
        }

        [Fact]
        public void ThePassLevelViewHidesTheEarnedStarsAndReturnsToTheLevelPicker()
        {
            Boot();
            Views.OpenView(ViewNames.PASS_VIEW);
            // Star0 has no empty sprite and Star1 has one, so only the first star shows as earned.
            Assert.Null(GameObject.Find("Star0_Empty"));
            Assert.NotNull(GameObject.Find("Star1_Empty"));
            Click("ReturnButton");
            Assert.False(Views.IsOpened(ViewNames.PASS_VIEW));
            Assert.True(Views.IsOpened(ViewNames.SELECT_VIEW));
        }

        [Fact]
        public void TheDebugScreenOpensWithIsTestUIFollowsProgressAndStartsTheRun()
        {
            GameObject go = new GameObject("GameLauncher");
            // Added to an inactive object, the component's Awake waits for activation, so isTestUI
            // is already set when it runs.
            go.SetActive(false);
            go.AddComponent<GameLauncher>().isTestUI = true;
            go.SetActive(true);
            PlayerLoop.Run(3f);
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventNameList.PlayingProgress, 0.456f));
            // 0.456 is shown as a whole percent, rounded up to 46.
            Assert.Equal("46%", Text("lblKey"));
            Click("StartSprite");
            Assert.False(Views.IsOpened(ViewNames.TEST_VIEW));
            Assert.True(Views.IsOpened(ViewNames.GAMEPLAYING_VIEW));
        }
    }
}
