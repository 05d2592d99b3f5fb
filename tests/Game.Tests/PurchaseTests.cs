using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PurchaseTests : SceneTest
    {
        static GameDataModule GameData
        {
            get { return DataModuleManager.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule); }
        }

        public PurchaseTests()
        {
            new GameObject("StoreListener").AddComponent<StoreKitManager>();
            new GameObject("Payment").AddComponent<Payment>();
        }

        public override void Dispose()
        {
            NativeCaller.answerPaidForTest = false;
            base.Dispose();
        }

        [Fact]
        public void TheStoreRefusesAPurchaseAndNothingIsGranted()
        {
            Payment.Instance.ToBuyProduct(Payment.ProductIds.Glod1);
            Payment.Instance.ToBuyProduct(Payment.ProductIds.RemoveAD);
            Assert.Equal(0, GameData.Gold);
            Assert.False(ShopManager.Instance.HasRemovedID());
        }

        [Fact]
        public void APaidAnswerGrantsTheProductOnce()
        {
            NativeCaller.answerPaidForTest = true;
            Payment.Instance.ToBuyProduct(Payment.ProductIds.Dimoan1);
            Payment.Instance.ToBuyProduct(Payment.ProductIds.RemoveAD);
            Assert.Equal(50, GameData.Diamond);
            Assert.True(ShopManager.Instance.HasRemovedID());
        }
    }
}
