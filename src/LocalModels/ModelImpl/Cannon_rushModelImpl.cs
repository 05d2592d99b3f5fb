/*
 * Feeds LocalModel new Cannon_rush beans through GetBuilder and keys each by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_rushModelImpl :LocalModel<Cannon_rush,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Cannon_rush();
	}
		protected  override int GetBeanKey(Cannon_rush bean)
		{
			return   bean.ID;
		}
	}
}
