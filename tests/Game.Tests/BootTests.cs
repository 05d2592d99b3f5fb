/*
 * Boots the game from a lone GameLauncher and checks what the player meets: the main menu after
 * launch, and stamina won back from the time spent away. Boot is shared by both tests. The stamina
 * test spends a point, quits, moves the saved quit time 300 seconds back, resets and boots again,
 * so the recovery shows only on the second start.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests : SceneTest
    {
        static void Boot()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            // Five seconds of frames give the launcher time to read its data and open the menu.
            PlayerLoop.Run(5f);
        }

        [Fact]
        public void BootingReachesTheMainMenuWithItsBestScoreAndTabs()
        {
            // With the first launch already marked, the boot skips the intro animation view and
            // opens the start view.
            ModulePrefs.SetInt("isFirstLaunch", 1);
            ModulePrefs.SetMeterValue(42);
            Boot();
            Assert.True(Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.GAME_START_VIEW));
            Assert.False(Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.animationView));
            Assert.Equal("BEST 42", GameObject.Find("lblBestScore").GetComponent<UILabel>().text);
            // The training tab needs a second of frames to open its view before its unlock button
            // exists.
            GameObject.Find("btn_TrainingMode").SendMessage("OnClick");
            PlayerLoop.Run(1f);
            Assert.NotNull(GameObject.Find("btn_UnlockEnter"));
        }

        [Fact]
        public void AStaminaPointComesBackAfter300SecondsAway()
        {
            Boot();
            // A negative amount spends, so stamina goes from 15 to 14.
            ViewTools.DoConsumption(-1, CurrencyType.fatiguePoint);
            PlayerLoop.Quit();
            DateTime quit = DateTimeTool.StringToDateTime(PlayerPrefs.GetString(CommonDefine.QuitTime));
            // The time goes back in the same "yyyy-MM-dd HH:mm:ss" format, so the next boot reads
            // 300 seconds away.
            PlayerPrefs.SetString(CommonDefine.QuitTime, quit.AddSeconds(-300).ToString("yyyy-MM-dd HH:mm:ss"));
            PlayerLoop.Reset();
            // Before the reboot the point is still spent; it comes back only when the game boots.
            Assert.Equal(14, GameData.FatiguePoint);
            Boot();
            Assert.Equal(15, GameData.FatiguePoint);
        }
    }
}
