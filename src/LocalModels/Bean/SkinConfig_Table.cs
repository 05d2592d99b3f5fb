/*
 * One skin row: its unlock prices in gold, diamonds and partners, and its text.
 */
namespace LocalModels.Bean
{
	public class SkinConfig_Table : BeanBuilder
	{
		public int id;
		public int UnlockedGold;
		public int UnlockedDiamond;
		public int UnlockedPartner;
		public string explain;
	}
}
