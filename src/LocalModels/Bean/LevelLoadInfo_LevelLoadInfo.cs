/*
 * One table row, filled by BeanBuilder.Build from its column named id.
 */
namespace LocalModels.Bean
{
	public class LevelLoadInfo_LevelLoadInfo : BeanBuilder
	{
		public int id;
	}
}
