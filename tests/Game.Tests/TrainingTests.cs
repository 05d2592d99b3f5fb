using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The training tab, played from the boot by clicks, as the host does.
    public class TrainingTests : SceneTest
    {
        static void Boot()
        {
            ModulePrefs.SetInt("isFirstLaunch", 1);
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(5f);
            Click("btn_TrainingMode");
        }

        static void Click(string name)
        {
            GameObject.Find(name).SendMessage("OnClick");
            PlayerLoop.Run(0.5f);
        }

        static string Label(string name)
        {
            GameObject go = GameObject.Find(name);
            return go ? go.GetComponent<UILabel>().text : null;
        }

        // From the skin view's Start: a tap on each of level1's ten turn tiles and its two plain
        // turns, a second's run apart, then one at its jump; the ball reaches the pass trigger. The
        // result's count-up runs, or is skipped by a tap on its background as soon as it shows.
        static void StartAndClearLevel1(bool skipResult = false)
        {
            Click("btn_Start");
            PlayerLoop.Run(1.45f);
            for (int i = 0; i < 13; i++)
            {
                Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                PlayerLoop.Run(i < 11 ? 1f : 2f);
            }
            for (int i = 0; i < 240 && !(skipResult && GameObject.Find("BackGround_TrainingMode")); i++)
            {
                PlayerLoop.Tick(1f / 60f);
            }
            if (skipResult)
            {
                GameObject.Find("BackGround_TrainingMode").SendMessage("OnClick");
            }
        }

        [Fact]
        public void AnUnlockChargesOnceAndPersists()
        {
            PlayerPrefs.SetInt(CommonDefine.Prefs_gold, 1000);
            Boot();
            Click("Skin_ItemModule_2");
            Assert.Null(GameObject.Find("btn_Start"));
            Click("btn_UnlockEnter");
            Click("btnUnlockGold");
            Assert.NotNull(GameObject.Find("btn_Start"));
            PlayerLoop.Reset();
            Assert.True(TrainingDataManager.GetTrainingDataModule.dicTrainingLevel[2].IsUnlock);
            Assert.Equal(700, GameData.Gold);
        }

        [Fact]
        public void TheStaminaScreenClosedOnTheEndlessTabLeavesTheTrainingTabHidden()
        {
            PlayerPrefs.SetInt(CommonDefine.Prefs_fatiguePoint, 0);
            Boot();
            Click("btn_Start");
            Click("btn_InfiniteMode");
            Click("CloseBtn");
            Assert.Null(GameObject.Find("Group_TrainingMode"));
            Assert.NotNull(GameObject.Find("PlayStart"));
        }
    
        // From the skin view's Start: a tap at level2's jump, then a press held from the straight turn
        // tile before its long-press path.
        static void StartAndClearLevel2()
        {
            Click("btn_Start");
            // Half a second's room before the level's first piece.
            PlayerLoop.Run(0.5f);
            for (int i = 0; i < 120 && !(GameController.m_gameControl.HandleTile is Tile_JumpToPoint); i++)
            {
                PlayerLoop.Tick(1f / 60f);
            }
            Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
            for (int i = 0; i < 900 && !(GameController.m_gameControl.HandleTile is Tile_TurnDirection); i++)
            {
                PlayerLoop.Tick(1f / 60f);
            }
            Input.QueuePress(new Vector2(Screen.width / 2f, Screen.height / 2f));
            PlayerLoop.Run(6f);
            Input.QueueRelease();
        }

        [Fact]
        public void AStartedLevelIsLoadedClearedByItsTapAndPressNamedOnTheDeathScreenAndClearedAgainOnARestart()
        {
            ModulePrefs.SetBool(CommonDefine.GetPrefs_trainingData(2, CommonDefine.Prefs_isUnlock), true);
            Boot();
            Click("Skin_ItemModule_2");
            Click("btn_Start");
            StartAndClearLevel2();
            Assert.Equal(2, RevertMap.curLevelID);
            Assert.Equal("Level 2", Label("LevelName"));
            Assert.Equal("100%", Label("lbl_TrainingProgress"));
            Assert.Equal(14, GameData.FatiguePoint);
            // The level is built again from the pool: its ride and long-press path start anew.
            Click("btnRestart_Win");
            StartAndClearLevel2();
            Assert.Equal("100%", Label("lbl_TrainingProgress"));
        }

        [Fact]
        public void AClearsProgressReachesTheDeathScreenAndIsKept()
        {
            Boot();
            Click("btn_Start");
            StartAndClearLevel1();
            Assert.Equal("100%", Label("lbl_TrainingProgress"));
            Assert.NotNull(GameObject.Find("btnHome_Win"));
            Assert.Equal(100, GameData.Gold);
            // A training run's meter is no endless best.
            Assert.Equal(0, ModulePrefs.GetMeterValue());
            PlayerLoop.Reset();
            Assert.Equal(1f, TrainingDataManager.GetTrainingDataModule.dicTrainingLevel[1].Progress);
        }

        [Fact]
        public void NextLevelLeadsThroughThePickerToTheTrainingTabOnThatLevel()
        {
            Boot();
            Click("btn_Start");
            StartAndClearLevel1();
            Click("NextLevel");
            Click("StartBtn");
            Click("btn_UnlockEnter");
            Assert.Equal("Level.2", Label("lbl_BuyName"));
        }

        [Fact]
        public void ASkippedFirstClearShowsItsEndAndTheRewardIsPaidOnce()
        {
            Boot();
            Click("btn_Start");
            StartAndClearLevel1(true);
            Assert.Equal("100%", Label("lbl_TrainingProgress"));
            Assert.Equal("100", Label("lblFirstClearGold"));
            Click("btnRestart_Win");
            StartAndClearLevel1();
            Assert.Null(Label("lblFirstClearGold"));
            // Level1's coin lies on the path: a training run picks up nothing.
            Assert.Equal(100, GameData.Gold);
        }
    }
}
