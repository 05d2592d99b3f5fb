/*
 * Feeds LocalModel new SceneChange_ChangeSkyBox beans through GetBuilder and keys each by its
 * lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SceneChange_ChangeSkyBoxModelImpl :LocalModel<SceneChange_ChangeSkyBox,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new SceneChange_ChangeSkyBox();
	}
		protected  override int GetBeanKey(SceneChange_ChangeSkyBox bean)
		{
			return   bean.id;
		}
	}
}
