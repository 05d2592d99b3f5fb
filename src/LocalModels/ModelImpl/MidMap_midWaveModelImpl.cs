/*
 * Feeds LocalModel new MidMap_midWave beans through GetBuilder and keys each by its ID field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class MidMap_midWaveModelImpl :LocalModel<MidMap_midWave,int>
	{
		protected  override  BeanBuilder GetBuilder()
		{
		return new MidMap_midWave();
	}
		protected  override int GetBeanKey(MidMap_midWave bean)
		{
			return   bean.ID;
		}
	}
}
