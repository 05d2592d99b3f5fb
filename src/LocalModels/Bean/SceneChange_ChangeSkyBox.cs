/*
 * One sky row: its id, time, material path and colours kept as text.
 */
namespace LocalModels.Bean
{
	public class SceneChange_ChangeSkyBox : BeanBuilder
	{
		public int id;
		public float time;
		public string MaterialPath;
		public string SkyRenderColorList;
		public string SkyMaterialColor;
	}
}
