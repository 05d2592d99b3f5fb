/*
 * One tile row: its id, a time and a material path.
 */
namespace LocalModels.Bean
{
	public class SceneChange_ChangeTile : BeanBuilder
	{
		public int id;
		public float time;
		public string MaterialPath;
	}
}
