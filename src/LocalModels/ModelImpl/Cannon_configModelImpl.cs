/*
 * Feeds LocalModel new Cannon_config beans through GetBuilder and keys each one by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_configModelImpl :LocalModel<Cannon_config,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Cannon_config();
	}
		protected  override int GetBeanKey(Cannon_config bean)
		{
			return   bean.ID;
		}
	}
}
