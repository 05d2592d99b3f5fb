/*
 * Feeds LocalModel new TrainingMapConfig_Table beans through GetBuilder and keys each by its
 * lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class TrainingMapConfig_TableModelImpl :LocalModel<TrainingMapConfig_Table,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new TrainingMapConfig_Table();
	}
		protected  override int GetBeanKey(TrainingMapConfig_Table bean)
		{
			return   bean.id;
		}
	}
}
