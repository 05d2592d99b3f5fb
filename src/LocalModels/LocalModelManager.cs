/*
 * Gives one model object per config table. Each getter creates its model on the first call and
 * returns that same object on every later call from this manager. A field stays null until its
 * getter has run. Adding a table takes one more field and a getter with the same null check.
 */
using LocalModels.Model;

namespace LocalModels
{
	// 配置表的入口: 每张表一个Model, 用到时才建
	public class LocalModelManager
	{
		/// <summary>
		/// Written only by its getter, on the first call.
		/// </summary>
		private LevelUp_LevelUpModel levelUpModel;
		private SceneChange_SceneChangeModel sceneChangeModel;
		private SceneChange_ChangeTileModel changeTileModel;
		private SceneChange_ChangeSkyBoxModel changeSkyBoxModel;
		private SceneChange_ChangeSceneModel changeSceneModel;

		public LevelUp_LevelUpModel GetLevelUp_LevelUpModelInstance()
		{
			if (levelUpModel == null)
			{
				levelUpModel = new LevelUp_LevelUpModel();
			}
			return levelUpModel;
		}

		public SceneChange_SceneChangeModel GetSceneChange_SceneChangeModelInstance()
		{
			if (sceneChangeModel == null)
			{
				sceneChangeModel = new SceneChange_SceneChangeModel();
			}
			return sceneChangeModel;
		}

		public SceneChange_ChangeTileModel GetSceneChange_ChangeTileModelInstance()
		{
			if (changeTileModel == null)
			{
				changeTileModel = new SceneChange_ChangeTileModel();
			}
			return changeTileModel;
		}

		public SceneChange_ChangeSkyBoxModel GetSceneChange_ChangeSkyBoxModelInstance()
		{
			if (changeSkyBoxModel == null)
			{
				changeSkyBoxModel = new SceneChange_ChangeSkyBoxModel();
			}
			return changeSkyBoxModel;
		}

		public SceneChange_ChangeSceneModel GetSceneChange_ChangeSceneModelInstance()
		{
			if (changeSceneModel == null)
			{
				changeSceneModel = new SceneChange_ChangeSceneModel();
			}
			return changeSceneModel;
		}
	}
}
