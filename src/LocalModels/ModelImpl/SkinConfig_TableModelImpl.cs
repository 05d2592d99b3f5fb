/*
 * Feeds LocalModel new SkinConfig_Table beans through GetBuilder and keys each by its lowercase
 * id.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SkinConfig_TableModelImpl :LocalModel<SkinConfig_Table,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new SkinConfig_Table();
	}
		protected  override int GetBeanKey(SkinConfig_Table bean)
		{
			return   bean.id;
		}
	}
}
