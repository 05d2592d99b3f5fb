using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : SceneTest
    {
        [Fact]
        public void TheLanguageItemOpensThePickerWhichComesBackToTheSettings()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            ViewModuleManager views = Singleton<ViewModuleManager>.GetSingleton();
            views.OpenView(ViewNames.Setting_ScriptModule);
            views.GetViewModule<SettingScriptModule>(ViewNames.Setting_ScriptModule).PlayTweenPosSettingItem();
            PlayerLoop.Run(0.5f);
            GameObject.Find("btn_Language").SendMessage("OnClick");
            Assert.False(views.IsOpened(ViewNames.Setting_ScriptModule));
            Assert.True(views.IsOpened(ViewNames.Select_LanguageView));
            PlayerLoop.Tick(0.1f);
            GameObject.Find("Toggle_Chinese").SendMessage("OnClick");
            Assert.False(views.IsOpened(ViewNames.Select_LanguageView));
            Assert.True(views.IsOpened(ViewNames.Setting_ScriptModule));
        }
    }
}
