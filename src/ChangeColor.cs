/*
 * Steps the scene through a sequence of look presets read from the local model tables. Each
 * beginChangeScene call takes the next id from GameController's randomColorList, loads that
 * preset's tile, brush, skybox and scene rows, records tile and brush material names, and fires
 * shade, skybox and scene events. It also snapshots the current lighting so that
 * updateSceneSetting can blend toward the new values frame by frame. RanColor reshuffles the
 * shared id list when the sequence runs out, while Init rewinds the index and Reset restores fixed
 * lighting. Two static flags make the first Init and first RanColor calls behave differently from
 * later ones.
 */
using LocalModels.Bean;
using System.Collections.Generic;
using UnityEngine;

public class ChangeColor
{
    /// <summary>
    /// Position in randomColorList of the preset the next beginChangeScene will use; kept in the
    /// range 0 to Count-1 by wrapping.
    /// </summary>
    private int m_iChangeSceneID;

    public int M_ChangeSceneID
    {
        get
        {
            return m_iChangeSceneID;
        }
    }

    /// <summary>
    /// True while updateSceneSetting is still blending toward the target values recorded by
    /// SendChangeScene.
    /// </summary>
    private bool m_bSceneChange = false;
    //记录改变场景的数据
    private TriggerChangeSceneSettingData changeSceneData;

    private float m_fCurTime;

    private Color m_ambientLightOri;
    private Color m_fogColorOri;
    private Color m_mainCameraColorOri;
    private Vector2 m_vfogDistanceOri;


    /// <summary>
    /// Filled in the order of the eight sendChangeShade calls, so it holds tiles 1 to 4 followed by
    /// brushes 1 to 4.
    /// </summary>
    public List<string> changeResultList = new List<string>();

    /// <summary>
    /// Static, so the flag is shared by every instance: only the first Init in the process skips
    /// the reshuffle.
    /// </summary>
    private static bool isInitScenePlan = false;

    private int m_iChangeNum;
    public SceneChange_SceneChange SceneChange
    {
        get
        {
            return sceneChange;
        }
    }

    private SceneChange_SceneChange sceneChange;
    public SceneChange_ChangeTile changeTile1;
    public SceneChange_ChangeTile changeTile2;
    public SceneChange_ChangeTile changeTile3;
    public SceneChange_ChangeTile changeTile4;

    public SceneChange_ChangeTile changeSceneBrush1;
    public SceneChange_ChangeTile changeSceneBrush2;
    public SceneChange_ChangeTile changeSceneBrush3;
    public SceneChange_ChangeTile changeSceneBrush4;

    //获取当前方案的名字
    public string GetScentMusicPlan()
    {
        return sceneChange.musicPlan;
    }

    //获取当前的音乐文件
    public string GetScentMusic()
    {
        return sceneChange.music;
    }
    public void beginChangeScene()
    {
        changeResultList.Clear();
        //@参数1：场景的id
        sceneChange = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_SceneChangeModelInstance().GetElementById(GameController.m_gameControl.randomColorList[m_iChangeSceneID]);

        // The id is read before the increment, so this call uses the current slot and the next
        // call gets the following one.
        m_iChangeSceneID++;

        // Once every id has been used, the order is reshuffled and restarts. For example, with
        // five ids the fifth call reads index 4 and raises the counter to 5, which triggers
        // RanColor and resets it to 0. The preset for this call has already been fetched, so it is
        // unaffected.
        if (m_iChangeSceneID >= GameController.m_gameControl.randomColorList.Count)
        {
            RanColor();
            m_iChangeSceneID = 0;
        }

        changeTile1 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.tile1);
        changeTile2 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.tile2);
        changeTile3 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.tile3);
        changeTile4 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.tile4);

        changeSceneBrush1 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.sceneBrush1);
        changeSceneBrush2 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.sceneBrush2);
        changeSceneBrush3 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.sceneBrush3);
        changeSceneBrush4 = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeTileModelInstance().GetElementById(sceneChange.sceneBrush4);

        // Must run after the eight lookups above, because each call reads the fields they set.
        sendChangeShade(changeShadeID.ChangeTileShadeID1, changeTile1);
        sendChangeShade(changeShadeID.ChangeTileShadeID2, changeTile2);
        sendChangeShade(changeShadeID.ChangeTileShadeID3, changeTile3);
        sendChangeShade(changeShadeID.ChangeTileShadeID4, changeTile4);

        sendChangeShade(changeShadeID.ChangeSceneShadeID1, changeSceneBrush1);
        sendChangeShade(changeShadeID.ChangeSceneShadeID2, changeSceneBrush2);
        sendChangeShade(changeShadeID.ChangeSceneShadeID3, changeSceneBrush3);
        sendChangeShade(changeShadeID.ChangeSceneShadeID4, changeSceneBrush4);

        // Sent once, after all eight material names have been recorded, so listeners see a
        // complete changeResultList.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeShadeProperty, null);

        SceneChange_ChangeSkyBox skerBox = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeSkyBoxModelInstance().GetElementById(sceneChange.skybox);
        sendChangeSkyShade(skerBox);

        SceneChange_ChangeScene changeScene = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_ChangeSceneModelInstance().GetElementById(sceneChange.scene);
        SendChangeScene(changeScene);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.BeginChangeScene, sceneChange);
    }



    /// <summary>
    /// 获取砖块和场景材质的路径
    /// </summary>
    /// <param name="changeShadeid"></param>
    /// <returns></returns>
    public string GetChangeName(changeShadeID changeShadeid)
    {
        // Valid only after beginChangeScene has filled the tile and brush fields. Returns the
        // whole MaterialPath, which may be a comma list, unlike the single last entry kept in
        // changeResultList.
        switch (changeShadeid)
        {
            case changeShadeID.ChangeTileShadeID1:
                return changeTile1.MaterialPath;
            case changeShadeID.ChangeTileShadeID2:
                return changeTile2.MaterialPath;
            case changeShadeID.ChangeTileShadeID3:
                return changeTile3.MaterialPath;
            case changeShadeID.ChangeTileShadeID4:
                return changeTile4.MaterialPath;
            case changeShadeID.ChangeSceneShadeID1:
                return changeSceneBrush1.MaterialPath;
            case changeShadeID.ChangeSceneShadeID2:
                return changeSceneBrush2.MaterialPath;
            case changeShadeID.ChangeSceneShadeID3:
                return changeSceneBrush3.MaterialPath;
            case changeShadeID.ChangeSceneShadeID4:
                return changeSceneBrush4.MaterialPath;
            default:
                break;
        }
        // Any id outside the eight cases gives an empty string.
        return string.Empty;
    }



    //初始化数据结构
    //先初始化使用附带的，然后再加入随机数据
    public void Init()
    {
        // The first call uses the list in its current order; every later call reshuffles it first.
        if (isInitScenePlan == false)
            isInitScenePlan = true;
        else
            RanColor();

        m_iChangeSceneID = 0;

        m_iChangeNum = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_SceneChangeModelInstance().GetAllElements().Count;
        // Preset 5 is loaded directly, so music getters have data before the first
        // beginChangeScene.
        sceneChange = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetSceneChange_SceneChangeModelInstance().GetElementById(5);
    }

    public void Reset()
    {
        // Restores fixed ambient and fog colours, the level 1 camera colour and a 0 to 1000 fog
        // range, without touching the blend flag.
        changeResultList.Clear();
        SceneData sceneData = GameDataModule.GetSceneDataByLevelID(1);
        RenderSettings.ambientLight = ColorConventor.HexToColor("816D5E");
        RenderSettings.fogColor = ColorConventor.HexToColor("B5F7D7FF");
        CameraManager.cameraManager.SetCameraColor(sceneData.MainCameraColor);
        RenderSettings.fogEndDistance = 1000f;
        RenderSettings.fogStartDistance = 0f;
        // After this, GetScentMusic and GetScentMusicPlan need a new Init or beginChangeScene
        // before they are called.
        sceneChange = null;
    }

    private static bool isRanColor = false;

    // 把序列打乱放入randomColorList 
    private List<int> RanColor()
    {
        // On the first call, whatever the list held is replaced with the seed ids 1,3,2,4,5.
        // Because the flag is static, this happens once per process.
        if (isRanColor == false)
        {
            isRanColor = true;
            GameController.m_gameControl.randomColorList = new List<int>()
            {
                1,3,2,4,5
            };
        }

        List<int> shuffledList = new List<int>();
        // Makes only the first draw use a narrower range.
        bool first = false;
        // i stays at 0 because the decrement and increment cancel out. Each pass removes one id,
        // so the loop ends when the source list is empty, after Count passes.
        for (int i = 0; i < GameController.m_gameControl.randomColorList.Count; i--, i++)
        {
            int pickedId;
            if (first == false)
            {
                first = true;
                // Random.Range with int arguments excludes the maximum. With five ids the first
                // index is 0 to 3, so the id currently last in the list can never come first.
                pickedId = GameController.m_gameControl.randomColorList[Random.Range(0, GameController.m_gameControl.randomColorList.Count - 1)];
            }
            else
                pickedId = GameController.m_gameControl.randomColorList[Random.Range(0, GameController.m_gameControl.randomColorList.Count)];

            shuffledList.Add(pickedId);
            // Remove deletes the first matching value, so each id moves to shuffledList exactly
            // once.
            GameController.m_gameControl.randomColorList.Remove(pickedId);
        }
        // The emptied list is replaced by the shuffled order.
        GameController.m_gameControl.randomColorList = new List<int>(shuffledList);
        return GameController.m_gameControl.randomColorList;
    }



    /// <summary>
    /// 改变天空盒  
    /// </summary>
    /// <param name="changeSkyData"></param>
    private void sendChangeSkyShade(SceneChange_ChangeSkyBox changeSkyData)
    {
        TriggerChangeSkyShaderData skyShaderData = new TriggerChangeSkyShaderData();
        skyShaderData._ChangeTime = changeSkyData.time;
        skyShaderData._MaterialPath = changeSkyData.MaterialPath;
        // Both colour fields are comma-separated hex strings. Each entry becomes one Color, in
        // order, so "a,b" yields two colours.
        string[] colorList = changeSkyData.SkyRenderColorList.Split(',');
        skyShaderData.skyColorList = new List<Color>();
        for (int i = 0; i < colorList.Length; i++)
        {
            skyShaderData.skyColorList.Add(ColorConventor.HexToColorA(colorList[i]));
        }

        string[] skyMaterialColorList = changeSkyData.SkyMaterialColor.Split(',');
        skyShaderData.skyMaterialColorList = new List<Color>();
        for (int i = 0; i < skyMaterialColorList.Length; i++)
        {
            skyShaderData.skyMaterialColorList.Add(ColorConventor.HexToColorA(skyMaterialColorList[i]));
        }

        EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeSkyShadeProperty, skyShaderData);

    }

    /// <summary>
    /// 记录砖块材质和地面材质的结果
    /// </summary>
    /// <param name="id"></param>
    /// <param name="changeTile"></param>
    private void sendChangeShade(changeShadeID id, SceneChange_ChangeTile changeTile)
    {
        TriggerChangeShaderData shaderData = new TriggerChangeShaderData();
        shaderData.changeID = id;
        shaderData._ChangeTime = changeTile.time;
        shaderData._materialArray = changeTile.MaterialPath;
        string[] materialArray = shaderData._materialArray.Split(',');
        // Keeps only the last comma-separated entry: a MaterialPath of "x,y,z" records "z".
        changeResultList.Add(materialArray[materialArray.Length - 1]);
    }


    private void SendChangeScene(SceneChange_ChangeScene changeScene)
    {
        // Restarts the blend clock. The values captured next become the Lerp start points, so a
        // change begun mid-blend starts from the partly blended values.
        m_fCurTime = 0;
        m_bSceneChange = true;
        //记录原始数值
        m_ambientLightOri = RenderSettings.ambientLight;
        m_fogColorOri = RenderSettings.fogColor;
        m_mainCameraColorOri = CameraManager.cameraManager.cameraShake.Cam.backgroundColor;
        m_vfogDistanceOri = new Vector2(RenderSettings.fogStartDistance, RenderSettings.fogEndDistance);
        //记录需要改变的数值

        changeSceneData.ambientLight = ColorConventor.HexToColor(changeScene.ambientLight);
        // Fog and background parse with the alpha-aware converter, while ambient light uses the
        // plain one.
        changeSceneData.fogColor = ColorConventor.HexToColorA(changeScene.fogColor);
        changeSceneData.mainCameraColor = ColorConventor.HexToColorA(changeScene.backgroundColor);
        changeSceneData.vfogDistance = new Vector2(changeScene.fogStartDistance, changeScene.fogEndDistance);
        changeSceneData.fChangeTime = changeScene.time;
    }
    /// <summary>
    /// Must be called every frame; the blend advances only through these calls.
    /// </summary>
    public void updateSceneSetting()
    {
        if (m_bSceneChange)
        {
            m_fCurTime += Time.deltaTime;
            // Progress is the elapsed time divided by the preset time. For example, a time of 2
            // with 0.5 second frames gives 0.25, 0.5, 0.75 and then 1.
            float percent = m_fCurTime / changeSceneData.fChangeTime;
            // Unity's Color.Lerp and Vector2.Lerp clamp t to 0..1, so overshooting on the last
            // frame lands exactly on the target.
            RenderSettings.ambientLight = Color.Lerp(m_ambientLightOri, changeSceneData.ambientLight, percent);
            RenderSettings.fogColor = Color.Lerp(m_fogColorOri, changeSceneData.fogColor, percent);
            CameraManager.cameraManager.SetCameraColor(Color.Lerp(m_mainCameraColorOri, changeSceneData.mainCameraColor, percent));
            Vector2 vfogDistance = Vector2.Lerp(m_vfogDistanceOri, changeSceneData.vfogDistance, percent);
            RenderSettings.fogEndDistance = vfogDistance.y;
            RenderSettings.fogStartDistance = vfogDistance.x;
            // The frame on which progress reaches 1 still applies the final values before the
            // blend stops.
            if (percent >= 1)
            {
                m_bSceneChange = false;
            }


        }
    }

}
