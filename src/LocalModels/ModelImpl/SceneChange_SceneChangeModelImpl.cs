/*
 * Feeds LocalModel new SceneChange_SceneChange beans through GetBuilder and keys each by its
 * lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SceneChange_SceneChangeModelImpl :LocalModel<SceneChange_SceneChange,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new SceneChange_SceneChange();
	}
		protected  override int GetBeanKey(SceneChange_SceneChange bean)
		{
			return   bean.id;
		}
	}
}
