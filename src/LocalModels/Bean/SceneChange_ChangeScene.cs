/*
 * One scene-look row; the colours stay as text, while the fog distances and time are parsed as
 * float.
 */
namespace LocalModels.Bean
{
	public class SceneChange_ChangeScene : BeanBuilder
	{
		public int id;
		public string ambientLight;
		public string fogColor;
		public string backgroundColor;
		public float fogStartDistance;
		public float fogEndDistance;
		public float time;
	}
}
