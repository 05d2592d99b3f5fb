/*
 * One shop row: its product id and the reward type and value.
 */
namespace LocalModels.Bean
{
	public class ShopConfig_Table : BeanBuilder
	{
		public int id;
		public string productId;
		public int RewardType;
		public int RewardValue;
	}
}
