/*
 * Feeds LocalModel new SceneChange_ChangeTile beans through GetBuilder and keys each by its
 * lowercase id.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SceneChange_ChangeTileModelImpl :LocalModel<SceneChange_ChangeTile,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new SceneChange_ChangeTile();
	}
		protected  override int GetBeanKey(SceneChange_ChangeTile bean)
		{
			return   bean.id;
		}
	}
}
