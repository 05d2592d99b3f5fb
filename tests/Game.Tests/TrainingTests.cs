using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The training tab, played from the boot by clicks, as the host does.
    public class TrainingTests : SceneTest
    {
        static GameDataModule GameData
        {
            get { return DataModuleManager.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule); }
        }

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
    }
}
