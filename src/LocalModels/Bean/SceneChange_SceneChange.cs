/*
 * One theme row: its music, its tile and scene-brush ids, and its skybox, scene and jump-colour
 * ids, each filled by BeanBuilder.Build by column name.
 */
namespace LocalModels.Bean
{
	public class SceneChange_SceneChange : BeanBuilder
	{
		public int id;
		public string music;
		public string musicPlan;
		public int tile1;
		public int tile2;
		public int tile3;
		public int tile4;
		public int sceneBrush1;
		public int sceneBrush2;
		public int sceneBrush3;
		public int sceneBrush4;
		public int skybox;
		public int scene;
		public int jumpColor;
	}
}
