/*
 * Drives the shop and buy screens from a launch by clicks and checks the gold, diamonds and
 * unlocks that result. Boot marks the launch as not the first, lets the launcher run five seconds,
 * then opens the skin tab. Each Click here runs half a second after OnClick, so the next
 * GameObject.Find sees the view the click opened. The store's answer is set through the static
 * NativeCaller.answerPaidForTest before Boot, and Dispose puts it back to false.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The shop and the buy screens, played from the boot by clicks, as the host does.
    public class PurchaseTests : SceneTest
    {
        static void Boot()
        {
            ModulePrefs.SetInt("isFirstLaunch", 1);
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(5f);
            Click("btn_ModelMode");
        }

        static void Click(string name)
        {
            GameObject.Find(name).SendMessage("OnClick");
            PlayerLoop.Run(0.5f);
        }

        /// <summary>
        /// answerPaidForTest is static, so without this a paid answer would carry into the next
        /// test.
        /// </summary>
        public override void Dispose()
        {
            NativeCaller.answerPaidForTest = false;
            base.Dispose();
        }

        [Fact]
        public void TheMainMenusShopButtonOpensTheShopTabOnTheFirstLaunchToo()
        {
            // No isFirstLaunch is set here, so this launch runs as a first one; twenty seconds are
            // given before the main menu is used.
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(20f);
            Click("ShopButton");
            Assert.NotNull(GameObject.Find("ToggleExterior"));
            Click("btn_InfiniteMode");
            Assert.NotNull(GameObject.Find("PlayStart"));
        }

        [Fact]
        public void ASkinUnlockChargesAndPersistsAndTheShopShowsTheSkinWorn()
        {
            // Seeds 700 gold; the unlock's price is read from the end: 700 − 500 = 200 left.
            PlayerPrefs.SetInt(CommonDefine.Prefs_gold, 700);
            Boot();
            Click("2");
            Click("2");
            Assert.Null(GameObject.Find("2"));
            // The skin view wears another; the shop shows it when opened again.
            SkinDataManager.GetSkinDataModule.CurLevelId = 1;
            Click("btn_TrainingMode");
            Click("btn_ModelMode");
            Assert.NotNull(GameObject.Find("2"));
            // The checks after the reset read what was saved, not what the open views hold.
            PlayerLoop.Reset();
            Assert.True(SkinDataManager.GetSkinDataModule.dicSkinLevel[2].IsUnlock);
            Assert.Equal(200, GameData.Gold);
        }

        [Fact]
        public void TheStoreRefusesAPurchaseAndNothingIsGranted()
        {
            Boot();
            Click("btn_GoldPoint");
            // A GameObject converts to bool through UnityEngine.Object, so a missing object
            // asserts as false.
            Assert.False(GameObject.Find("ToggleExterior"));
            Click("btn_Gold1");
            Click("CloseBtn");
            Click("SkinRemoveADBtn");
            Assert.True(GameObject.Find("ToggleExterior"));
            Assert.Equal(0, GameData.Gold);
            Assert.False(ShopManager.Instance.HasRemovedID());
        }

        [Fact]
        public void APaidAnswerGrantsTheProductOnceAndRemoveAdsStays()
        {
            NativeCaller.answerPaidForTest = true;
            Boot();
            Click("btn_DiamondPoint");
            Click("btn_Diamond1");
            Click("CloseBtn");
            Click("ToggleDiscount");
            Click("CNYBgSprite");
            Click("btn_TrainingMode");
            Click("btn_ModelMode");
            Assert.Equal(50, GameData.Diamond);
            Assert.True(ShopManager.Instance.HasRemovedID());
            // The TrainingMode/ModelMode round trip rebuilds the skin view, so this checks the
            // view made after the purchase.
            Assert.False(GameObject.Find("CNYBgSprite"));
        }

        [Fact]
        public void TheVideoOfferGivesAHundredGoldThreeTimesADay()
        {
            Boot();
            Click("ToggleDiscount");
            // Four views against a limit of three: 3 × 100 = 300, where four paid views would give
            // 400.
            for (int i = 0; i < 4; i++)
            {
                Click("ViewBtn");
            }
            Assert.Equal(300, GameData.Gold);
        }
    }
}
