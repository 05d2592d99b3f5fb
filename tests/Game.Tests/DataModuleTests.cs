/*
 * Checks the currency and training-unlock data. Values changed through ViewTools, GameData and a
 * level's SetUnlock outlive PlayerLoop.Reset and are read back by freshly built modules, and each
 * change raises its refresh event. Each listener is removed before the asserts run, so the shared
 * EventDispatcher holds none of them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataModuleTests : SceneTest
    {
        [Fact]
        public void CurrenciesSpentAndGrantedAreKeptAcrossARestart()
        {
            // A positive amount grants and a negative one spends: gold reads back as 50, and
            // stamina goes 15 - 1 = 14.
            ViewTools.DoConsumption(50, CurrencyType.gold);
            ViewTools.DoConsumption(-1, CurrencyType.fatiguePoint);
            PlayerLoop.Reset();
            // The modules are built new after the reset, so the values come from storage rather
            // than from the old objects.
            Assert.Equal(50, new GameDataModule().Gold);
            Assert.Equal(14, new GameDataModule().FatiguePoint);
        }

        [Fact]
        public void ASpendIsAnnouncedOnceWithTheNewTotal()
        {
            List<object> totals = new List<object>();
            System.Action<object> refresh = o => totals.Add(o);
            // Spending 15 from 40 must announce 25 exactly once, so the list holds that single
            // total.
            GameData.SetCurrency(CurrencyType.gold, 40);
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_gold, refresh);
            ViewTools.DoConsumption(-15, CurrencyType.gold);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_gold, refresh);
            Assert.Equal(new object[] { 25 }, totals);
        }

        [Fact]
        public void ABoughtTrainingLevelStaysOpenAndIsAnnounced()
        {
            TrainingDataModule training = TrainingDataManager.GetTrainingDataModule;
            training.InitData();
            // Level 1 is open from the start and level 2 is locked until it is bought.
            TrainingDataElement level = training.dicTrainingLevel[2];
            Assert.True(training.dicTrainingLevel[1].IsUnlock);
            Assert.False(level.IsUnlock);
            object sent = null;
            System.Action<object> refresh = o => sent = o;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_TrainingUnlock, refresh);
            level.SetUnlock();
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.Refresh_TrainingUnlock, refresh);
            PlayerLoop.Reset();
            Assert.Same(level, sent);
            // An element rebuilt from the same table row after the reset still reads as unlocked.
            Assert.True(new TrainingDataElement(level.table).IsUnlock);
        }
    }
}
