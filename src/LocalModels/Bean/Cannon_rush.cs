/*
 * One table row, filled by BeanBuilder.Build from its column named ID.
 */
namespace LocalModels.Bean
{
	public class Cannon_rush : BeanBuilder
	{
		public int ID;
	}
}
