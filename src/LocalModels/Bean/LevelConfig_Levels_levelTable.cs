/*
 * One level row: its id, music name and star count, filled by column name.
 */
namespace LocalModels.Bean
{
	public class LevelConfig_Levels_levelTable : BeanBuilder
	{
		public int id;
		public string levelMusic;
		public int levelStar;
	}
}
