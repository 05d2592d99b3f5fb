/*
 * Three scene tests check view lifecycle, currency spending and launcher setup with pooled
 * effects. They reach the game through singletons and static helpers, and drive time with
 * PlayerLoop ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ViewTests : SceneTest
    {
        [Fact]
        public void OpeningBuildsTheViewOnceAndOpensItAtOnceClosingTwiceIsHarmless()
        {
            ViewModuleManager views = new ViewModuleManager();
            views.m_uiRoot = new GameObject("UI Root").transform;
            views.RegisterViewModule(new LoadingViewModule());
            // Closing a view that was never opened must not throw, or the test stops here before
            // any assertion.
            views.CloseView(ViewNames.LOADING_VIEW);
            views.OpenView(ViewNames.LOADING_VIEW);
            Transform view = views.m_uiRoot.GetChild(0);
            UILabel percent = view.Find("LoadPercentLabel").GetComponent<UILabel>();
            Assert.Equal("0%", percent.text);
            // A progress of 0.5 sent through the event system should show as "50%" on the label.
            Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventNameID.Event_UI_Change_Loading, 0.5f));
            Assert.Equal("50%", percent.text);
            views.CloseView(ViewNames.LOADING_VIEW);
            views.CloseView(ViewNames.LOADING_VIEW);
            Assert.False(view.gameObject.activeSelf);
            Assert.False(views.IsOpened(ViewNames.LOADING_VIEW));
            // Reopening must reuse the first instance: the root still has one child, and the label
            // is back to "0%".
            views.OpenView(ViewNames.LOADING_VIEW);
            Assert.Equal(1, views.m_uiRoot.childCount);
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal("0%", percent.text);
        }

        [Fact]
        public void ASpendBeyondTheBalanceIsRefusedAndAGrantIsAnnounced()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            // One 0.1 tick lets the launcher run a frame before any currency call.
            PlayerLoop.Tick(0.1f);
            List<object> totals = new List<object>();
            List<bool> results = new List<bool>();
            System.Action<object> refresh = o => totals.Add(o);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_gold, refresh);
            // Starting from zero, the grant of 30 succeeds and announces 30. Spending 31 would
            // leave -1, so it is refused and announces nothing. Spending 30 leaves 0 and announces
            // 0.
            ViewTools.DoConsumption(30, CurrencyType.gold, ok => results.Add(ok));
            ViewTools.DoConsumption(-31, CurrencyType.gold, ok => results.Add(ok));
            ViewTools.DoConsumption(-30, CurrencyType.gold, ok => results.Add(ok));
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_gold, refresh);
            Assert.Equal(new[] { true, false, true }, results);
            Assert.Equal(new object[] { 30, 0 }, totals);
            Assert.Equal(0, PlayerPrefs.GetInt(CommonDefine.Prefs_gold));
        }
    
        [Fact]
        public void TheLauncherBuildsTheUIRootThePoolsAndEffectsGoBackToTheirPool()
        {
            GameLauncher launcher = new GameObject("GameLauncher").AddComponent<GameLauncher>();
            Assert.Same(launcher.UI2DCamera, UICamera.mainCamera);
            Transform ball = new GameObject("ball").transform;
            ball.position = new Vector3(5, 0, 0);
            // The offset is local to the ball at (5,0,0), so the effect lands at world (5,1,0).
            Transform fx = PoolManager.instance.effectPool.DoSpawn("Effect_Nova", new Vector3(0, 1, 0), Quaternion.identity, ball);
            Near(new Vector3(5, 1, 0), fx.position);
            // After 2.1 seconds the effect should have gone back to its pool inactive, so the next
            // spawn hands out that same instance and reactivates it.
            PlayerLoop.Run(2.1f);
            Assert.False(fx.gameObject.activeSelf);
            Assert.Same(fx, PoolManager.instance.effectPool.DoSpawn("Effect_Nova", Vector3.zero, Quaternion.identity));
            Assert.True(fx.gameObject.activeSelf);
        }
    }
}
