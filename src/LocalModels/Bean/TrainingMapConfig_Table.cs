/*
 * One training map row: its scene data id, unlock prices, level and reward.
 */
namespace LocalModels.Bean
{
	public class TrainingMapConfig_Table : BeanBuilder
	{
		public int id;
		public int SceneDataID;
		public int UnlockedGold;
		public int UnlockedDiamond;
		public int level;
		public int RewardType;
		public int RewardValue;
	}
}
