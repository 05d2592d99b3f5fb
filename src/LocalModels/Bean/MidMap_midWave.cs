/*
 * One table row, filled by BeanBuilder.Build from its column named ID.
 */
namespace LocalModels.Bean
{
	public class MidMap_midWave : BeanBuilder
	{
		public int ID;
	}
}
