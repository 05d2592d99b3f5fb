/*
 * One table row, filled by BeanBuilder.Build from its column named ID.
 */
namespace LocalModels.Bean
{
	public class Gift_Sheet1 : BeanBuilder
	{
		public int ID;
	}
}
