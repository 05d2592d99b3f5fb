/*
 * Feeds LocalModel new Timegift_config beans through GetBuilder and keys each one by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Timegift_configModelImpl :LocalModel<Timegift_config,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Timegift_config();
	}
		protected  override int GetBeanKey(Timegift_config bean)
		{
			return   bean.ID;
		}
	}
}
