/*
 * Reads the local config tables by id. A level-up row gives its typed speed and score multiple and
 * a comma list of candidate levels. A training row gives its gold and diamond prices and its
 * reward. Asking for an id outside the table gives null.
 */
using LocalModels;
using LocalModels.Bean;
using LocalModels.Model;
using Xunit;

namespace Game.Tests
{
    public class LocalModelTests
    {
        [Fact]
        public void LevelUpStagesLoadTypedByIdAsTheMapReadsThem()
        {
            LevelUp_LevelUpModel model = new LocalModelManager().GetLevelUp_LevelUpModelInstance();
            LevelUp_LevelUp row = model.GetElementById(2);
            Assert.Equal(3, model.GetAllElements().Count);
            Assert.Equal(new[] { "1", "3" }, row.levelRandom.Split(','));
            Assert.Equal(4.5f, row.speed);
            Assert.Equal(2, row.scoreMultiple);
            // The table holds ids 1 to 3, so 4 is missing.
            Assert.Null(model.GetElementById(4));
        }

        [Fact]
        public void TrainingLevelsGiveTheirPricesAndReward()
        {
            TrainingMapConfig_Table row = new TrainingMapConfig_TableModel().GetElementById(2);
            // The order is gold price, diamond price, reward type, reward value.
            Assert.Equal(new[] { 300, 30, 2, 10 }, new[] { row.UnlockedGold, row.UnlockedDiamond, row.RewardType, row.RewardValue });
        }
    }
}
