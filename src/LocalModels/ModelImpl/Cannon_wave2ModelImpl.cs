/*
 * Feeds LocalModel new Cannon_wave2 beans through GetBuilder and keys each one by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_wave2ModelImpl :LocalModel<Cannon_wave2,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Cannon_wave2();
	}
		protected  override int GetBeanKey(Cannon_wave2 bean)
		{
			return   bean.ID;
		}
	}
}
