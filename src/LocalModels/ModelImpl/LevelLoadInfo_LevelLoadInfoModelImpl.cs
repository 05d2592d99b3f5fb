/*
 * Feeds LocalModel new LevelLoadInfo_LevelLoadInfo beans through GetBuilder and keys each by its
 * lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class LevelLoadInfo_LevelLoadInfoModelImpl :LocalModel<LevelLoadInfo_LevelLoadInfo,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new LevelLoadInfo_LevelLoadInfo();
	}
		protected  override int GetBeanKey(LevelLoadInfo_LevelLoadInfo bean)
		{
			return   bean.id;
		}
	}
}
