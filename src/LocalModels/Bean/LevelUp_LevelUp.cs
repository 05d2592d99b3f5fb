/*
 * One level-up row; Build converts each column's text to the field's type: int, float or string.
 */
namespace LocalModels.Bean
{
	public class LevelUp_LevelUp : BeanBuilder
	{
		public int id;
		public string level;
		public string Weight;
		public string levelRandom;
		public int levelUp;
		public float speed;
		public int scoreMultiple;
		public float percent;
		public float goldSpeed;
	}
}
