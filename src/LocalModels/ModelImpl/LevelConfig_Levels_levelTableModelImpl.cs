/*
 * Feeds LocalModel new LevelConfig_Levels_levelTable beans through GetBuilder and keys each one by
 * its lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class LevelConfig_Levels_levelTableModelImpl :LocalModel<LevelConfig_Levels_levelTable,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new LevelConfig_Levels_levelTable();
	}
		protected  override int GetBeanKey(LevelConfig_Levels_levelTable bean)
		{
			return   bean.id;
		}
	}
}
