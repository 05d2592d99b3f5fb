/*
 * One table row, filled by BeanBuilder.Build from its column named ID.
 */
namespace LocalModels.Bean
{
	public class Timegift_config : BeanBuilder
	{
		public int ID;
	}
}
