/*
 * Feeds LocalModel new LevelUp_LevelUp beans through GetBuilder and keys each by its lowercase id
 * field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class LevelUp_LevelUpModelImpl :LocalModel<LevelUp_LevelUp,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new LevelUp_LevelUp();
	}
		protected  override int GetBeanKey(LevelUp_LevelUp bean)
		{
			return   bean.id;
		}
	}
}
