/*
 * Feeds LocalModel new Cannon_wave beans through GetBuilder and keys each by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_waveModelImpl :LocalModel<Cannon_wave,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Cannon_wave();
	}
		protected  override int GetBeanKey(Cannon_wave bean)
		{
			return   bean.ID;
		}
	}
}
