/*
 * Feeds LocalModel new Timegift_Time beans through GetBuilder and keys each one by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Timegift_TimeModelImpl :LocalModel<Timegift_Time,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Timegift_Time();
	}
		protected  override int GetBeanKey(Timegift_Time bean)
		{
			return   bean.ID;
		}
	}
}
