/*
 * Feeds LocalModel new Gift_Sheet1 beans through GetBuilder and keys each by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Gift_Sheet1ModelImpl :LocalModel<Gift_Sheet1,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new Gift_Sheet1();
	}
		protected  override int GetBeanKey(Gift_Sheet1 bean)
		{
			return   bean.ID;
		}
	}
}
