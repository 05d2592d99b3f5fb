/*
 * Feeds LocalModel new SceneChange_ChangeScene beans through GetBuilder and keys each by its
 * lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SceneChange_ChangeSceneModelImpl :LocalModel<SceneChange_ChangeScene,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new SceneChange_ChangeScene();
	}
		protected  override int GetBeanKey(SceneChange_ChangeScene bean)
		{
			return   bean.id;
		}
	}
}
