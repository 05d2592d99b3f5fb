/*
 * Checks the settings popup: the language item and its picker, the sound switch, and a chosen
 * language kept across a reset. OpenThePicker opens the settings view directly after creating the
 * launcher and plays its item slide-in, so half a second passes before btn_Language is found and
 * clicked. A single 0.1 s tick then lets the picker replace the settings view.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : SceneTest
    {
        static ViewModuleManager Views
        {
            get { return Singleton<ViewModuleManager>.GetSingleton(); }
        }

        static void OpenThePicker()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            Views.OpenView(ViewNames.Setting_ScriptModule);
            Views.GetViewModule<SettingScriptModule>(ViewNames.Setting_ScriptModule).PlayTweenPosSettingItem();
            PlayerLoop.Run(0.5f);
            GameObject.Find("btn_Language").SendMessage("OnClick");
            PlayerLoop.Tick(0.1f);
        }

        [Fact]
        public void TheLanguageItemOpensThePickerWhichComesBackToTheSettings()
        {
            OpenThePicker();
            Assert.False(Views.IsOpened(ViewNames.Setting_ScriptModule));
            Assert.True(Views.IsOpened(ViewNames.Select_LanguageView));
            // Choosing a language closes the picker at once, with no frame run, and brings the
            // settings view back.
            GameObject.Find("Toggle_Chinese").SendMessage("OnClick");
            Assert.False(Views.IsOpened(ViewNames.Select_LanguageView));
            Assert.True(Views.IsOpened(ViewNames.Setting_ScriptModule));
        }

        [Fact]
        public void ThePopupsSoundSwitchSwitchesTheSounds()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            GameObject.Find("SettingButton").SendMessage("OnClick");
            PlayerLoop.Tick(0.1f);
            GameObject.Find("tog_Sound").SendMessage("OnClick");
            // Sound off silences only BgMusicSource; BgAudioSource stays at full volume.
            Assert.Equal(0f, MusicController.BgMusicSource.volume);
            Assert.Equal(1f, MusicController.BgAudioSource.volume);
        }

        [Fact]
        public void AChosenLanguageGivesTheTextsAndIsKeptAcrossARestart()
        {
            OpenThePicker();
            Assert.Equal("Level 1", LanguageManager.GetInfoByID(27));
            GameObject.Find("Toggle_Japanese").SendMessage("OnClick");
            Assert.Equal("レベル1", LanguageManager.GetInfoByID(27));
            // After the reset the text is read again, so Japanese must come from what was saved.
            PlayerLoop.Reset();
            Assert.Equal("レベル1", LanguageManager.GetInfoByID(27));
        }
    }
}
