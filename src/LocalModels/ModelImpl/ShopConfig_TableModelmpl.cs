/*
 * Feeds LocalModel new ShopConfig_Table beans through GetBuilder and keys each by its lowercase
 * id.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class ShopConfig_TableModelmpl :LocalModel<ShopConfig_Table,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new ShopConfig_Table();
	}
		protected  override int GetBeanKey(ShopConfig_Table bean)
		{
			return   bean.id;
		}
	}
}
