/*
 * Builds playable tile-map levels from the TileMapScripTable data in
 * GameLauncher.dicTempLoadGridLevel and keeps all level state in static fields. Each builder
 * creates Grid nodes, links each grid to its parent grids, then spawns every stored substance
 * (tile, enemy, midground, trigger, midi) at its stored pose, applies its lighting data and reads
 * its saved attributes. Every kind except midground is then initialized and recorded for UpdateMap
 * to tick. OutputTileMapScripTable instantiates into a single ALLMAP root, while the endless-mode
 * loaders take objects from the level pool and record each level in levelInfoList, which the
 * unload methods trim. LoadGridLevel picks the next level id from the LevelUp table through
 * getLoadLevelID, and LoadLevel builds that level over several frames and attaches it at the
 * current connector transform.
 */
using SonicBloom.Koreo.Players;
using System;
using System.Collections;
using System.Collections.Generic;
using User.TileMap;
using UnityEngine;

public class RevertMap
{
	/// <summary>
	/// Name passed to OutputTileMapScripTable when the cached table was last taken; it is written
	/// only when tileMapScripTable is null.
	/// </summary>
	private static string tilemapName = string.Empty;

    /// <summary>
    /// Elements created with Instantiate by OutputTileMapScripTable; UpdateMap ticks them and
    /// DeleteMap destroys them.
    /// </summary>
    private static List<BaseElement> allElementList = new List<BaseElement>();

	/// <summary>
	/// The ALLMAP root made by OutputTileMapScripTable, which CreateNode parents each new grid to.
	/// The other loaders declare a local named map that hides this field, so their grids never land
	/// here.
	/// </summary>
	private static Transform map;

    /// <summary>
    /// Table cached by OutputTileMapScripTable; UpdateMap and ForceCleartileMapScripTable set it
    /// back to null, so the next output call fetches it again by name.
    /// </summary>
    private static TileMapScripTable tileMapScripTable;

    /// <summary>
    /// Pooled levels, oldest first. LoadGridLevel on a first build, LoadLevel and
    /// LoadTrainingGridLevel append to it; UnLoadGridLevel removes from the front and UnLoadLevelUp
    /// removes the second-to-last entry.
    /// </summary>
    private static List<LevelInfo> levelInfoList = new List<LevelInfo>();
    /// <summary>
    /// Transform the next level built by LoadLevel is attached to; it must be non-null when
    /// LoadLevel reaches its end.
    /// </summary>
    private static Transform curConnectTrans = null;
    /// <summary>
    /// Connector registered through setFutureConnectPos; after each build it becomes
    /// curConnectTrans.
    /// </summary>
    private static Transform futureConnectTrans = null;

    /// <summary>
    /// Counts LoadLevel runs since setEndlessModuleData set it back to 0.
    /// </summary>
    private static int m_iLoadLevelNum;
    /// <summary>
    /// Table chosen by the last loader call. LoadGridLevel, LoadGoldLevel and LoadTrainingGridLevel
    /// all overwrite it, and LoadLevel reads it when it starts.
    /// </summary>
    private static TileMapScripTable tileMap;
    private static GameObject GoldLevelObj;
    /// <summary>
    /// The level that was newest before the latest pick; the random branch of getLoadLevelID avoids
    /// returning this id again.
    /// </summary>
    public static int curLevelID;
    /// <summary>
    /// Id picked most recently by getLoadLevelID; -1 after setEndlessModuleData.
    /// </summary>
    public static int LoadLevelID;
    /// <summary>
    /// Value LoadLevelID held before the latest pick; -1 means there is none.
    /// </summary>
    public static int savedLoadLevelID;
    /// <summary>
    /// The gold level, tracked apart from levelInfoList so that UnLoadGridLevel and UnLoadLevelUp
    /// never touch it; null when none is loaded.
    /// </summary>
    public static LevelInfo goldlevelInfo;

    /// <summary>
    /// Id of the LevelUp row in use; starts at 1 and setLevelUp caps it at the row count.
    /// </summary>
    public static int m_iCurrentLevelUp;
    /// <summary>
    /// Position of the next entry to read from the row's comma-separated level list.
    /// </summary>
    public static int m_iLevelIndex;

    private static List<int> orderLevelList = new List<int>();
    private static List<int> cycleLevelList = new List<int>();

    /// <summary>
    /// Ends up equal to the bIsLevelUp argument of the last LoadGridLevel call.
    /// </summary>
    public static bool m_bIsLevelUp = false;

    /// <summary>
    /// True while a LoadLevel run is building; another run waits for it to turn false.
    /// </summary>
    private static bool isRun = false;

    /// <summary>
    /// Worked example: after a reset both ids are -1, and a first LoadGridLevel picking 12 leaves
    /// saved at -1, so 12 is returned. A second call picking 7 sets saved to 12, so 12 is still
    /// returned, not 7.
    /// </summary>
    public static int GetCurrLevelID()
    {
        // savedLoadLevelID is -1 only before the first pick after setEndlessModuleData.
        return savedLoadLevelID == -1 ? LoadLevelID : savedLoadLevelID;
    }

    /// <summary>
    /// Tiles from OutputTileMapScripTable and LoadTrainingGridLevel, each at most once because of
    /// the Contains checks.
    /// </summary>
    private static List<BaseElement> roadElementList = new List<BaseElement>();
    /// <summary>
    /// Returns the list itself, not a copy, so callers see later changes and can change it too.
    /// </summary>
    public static List<BaseElement> AllElementList
    {
        get { return allElementList; }
    }

    /// <summary>
    /// Also the live list, cleared by DeleteMap.
    /// </summary>
    public static List<BaseElement> RoadElementList
    {
        get { return roadElementList; }
    }


    //输出场景数据
    public static void OutputTileMapScripTable(string _tilemapName)
	{
        // In debug mode the method returns at once, as DeleteMap and UpdateMap do too.
        if (GameLauncher._gameLancher.isDebug) return;
		// The name is used only when no table is cached; a later call with another name reuses the
		// old table until UpdateMap or ForceCleartileMapScripTable clears it.
		if (tileMapScripTable == null) {
			tilemapName = _tilemapName;
            // The dictionary indexer throws KeyNotFoundException when no table is stored under
            // this name.
            tileMapScripTable = GameLauncher.dicTempLoadGridLevel[_tilemapName];
		}
		// Must be set before CreateNode runs, since CreateNode names and parents grids from this
		// root.
		map = new GameObject ("ALLMAP").transform;
        map.parent = GameController.m_gameControl.transform;

        List<Grid> grids = new List<Grid>();
		//创建出生点
		for (int i = 0; i < tileMapScripTable.m_gridDatas.Count; i++) {
			// The point-to-cell dictionary is rebuilt from the cell list on each build and stored
			// on the shared table, so the loop below always sees the table's current cells.
			tileMapScripTable.m_gridDatas[i].m_gridCellDatasDictionary=TileMapScripTableExtended.ListToDictionary(tileMapScripTable.m_gridDatas[i].m_gridCellDatas);
			Grid grid=CreateNode();
			grid.m_id=tileMapScripTable.m_gridDatas[i].m_id;
			// The grid's m_x takes the stored height and m_y the width; every builder here maps
			// them the same way.
			grid.m_x=tileMapScripTable.m_gridDatas[i].m_height;
			grid.m_y=tileMapScripTable.m_gridDatas[i].m_width;
			grid.transform.position=tileMapScripTable.m_gridDatas[i].m_position;
            grid.transform.eulerAngles = tileMapScripTable.m_gridDatas[i].m_rotation;
			grid.m_samplingIntervalUp=tileMapScripTable.m_gridDatas[i].m_samplingIntervalUp;
			grid.m_samplingIntervalDown=tileMapScripTable.m_gridDatas[i].m_samplingIntervalDown;
			grids.Add(grid);
		}
		// Parent links are set in a second pass because a parent can come later in m_gridDatas
		// than its child, and every Grid has to exist first.
		for (int i = 0; i < tileMapScripTable.m_gridDatas.Count; i++) {
			grids[i].m_parentGrids=new List<Grid>();
			for (int j = 0; j < tileMapScripTable.m_gridDatas[i].m_parentIds.Count; j++) {
				// A parent id is used as an index into grids, so each id must be a position in
				// m_gridDatas; for example, id 0 links the first grid.
				grids[i].m_parentGrids.Add(grids[tileMapScripTable.m_gridDatas[i].m_parentIds[j]]);
			}
		}
		//遍历
        for (int i = 0; i < tileMapScripTable.m_gridDatas.Count; i++)
        {
			// Cells are visited in dictionary order, and each cell can hold several substances.
			foreach (KeyValuePair<Point,GridCellData> keyValuePair in tileMapScripTable.m_gridDatas[i].m_gridCellDatasDictionary)
            {
                for (int j = 0; j < keyValuePair.Value.m_substanceDatas.Count; j++)
                {
                    GameObject preFab = null;
                    // The type checks are separate ifs, but each compares against a different
                    // TileObjectType value, so a substance matches at most one of them; any other
                    // type is skipped without being spawned.
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Tile)
                    {
						BrushData brush=BrushsManager.m_tileBrushs[keyValuePair.Value.m_substanceDatas[j].m_id];
						// Built with Resources.Load and Instantiate instead of the pool, so these
						// objects are released only when DeleteMap destroys them.
						preFab = Resources.Load(brush.m_resourcesPath) as GameObject;
                        GameObject go = GameObject.Instantiate(preFab);
						go.transform.position = keyValuePair.Value.m_substanceDatas[j].m_position;
                        go.transform.eulerAngles = keyValuePair.Value.m_substanceDatas[j].m_rotation;
						// Turn-direction tiles end up with a world rotation of zero whatever
						// rotation is stored, because this runs after the stored rotation is
						// applied.
						if(brush.m_typeClass==typeof(Tile_TurnDirection))
						{
                            go.transform.eulerAngles = Vector3.zero;
						}
						go.transform.localScale=keyValuePair.Value.m_substanceDatas[j].m_scale;

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(go, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTile baseTile = go.GetComponent<BaseTile>();
                        // Saved attributes are read before Initialize so that Initialize works
                        // from the stored values.
                        baseTile.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						// Setting Transform.parent keeps the world pose, so the pose set above
						// stays in world space.
						go.transform.parent = grids[i].gameObject.transform;
                        baseTile.point = keyValuePair.Value.m_point;
						baseTile.groupTransform=grids[i].gameObject.transform;
                        // Initialize runs only after point and groupTransform are set.
                        baseTile.Initialize();
                        allElementList.Add(baseTile);
						//复原正常使用路径集合（注意：以后在创建该元素时要添加到该集合中）
						if(!roadElementList.Contains(baseTile))
						{
							roadElementList.Add(baseTile);
						}
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Enemy)
                    {
						preFab = Resources.Load(BrushsManager.m_enemyBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath) as GameObject;
                        GameObject go = GameObject.Instantiate(preFab);
						go.transform.position = keyValuePair.Value.m_substanceDatas[j].m_position;
                        go.transform.eulerAngles = keyValuePair.Value.m_substanceDatas[j].m_rotation;
						// Enemies follow the tile steps but have no point and are not added to
						// roadElementList.
						go.transform.localScale=keyValuePair.Value.m_substanceDatas[j].m_scale;

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(go, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseEnemy baseEnemy = go.GetComponent<BaseEnemy>();
                        baseEnemy.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                        go.transform.parent = grids[i].gameObject.transform;
                        baseEnemy.groupTransform = grids[i].gameObject.transform;
                        baseEnemy.Initialize();
                        allElementList.Add(baseEnemy);
                    }
					if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Midground)
					{
						preFab = Resources.Load(BrushsManager.m_midgroundBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath) as GameObject;
						GameObject go = GameObject.Instantiate(preFab);
						go.transform.position = keyValuePair.Value.m_substanceDatas[j].m_position;
                        go.transform.eulerAngles = keyValuePair.Value.m_substanceDatas[j].m_rotation;
						go.transform.localScale=keyValuePair.Value.m_substanceDatas[j].m_scale;

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(go, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidground midground = go.GetComponent<BaseMidground>();
                        midground.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						// Midground pieces are read and parented only: they are not initialized,
						// not listed, and so not ticked by UpdateMap; they go away with the ALLMAP
						// root.
						go.transform.parent = grids[i].gameObject.transform;
                    }
					if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Trigger)
					{
						preFab = Resources.Load(BrushsManager.m_triggerBoxBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath) as GameObject;
						GameObject go = GameObject.Instantiate(preFab);
						go.transform.position = keyValuePair.Value.m_substanceDatas[j].m_position;
                        go.transform.eulerAngles = keyValuePair.Value.m_substanceDatas[j].m_rotation;
						go.transform.localScale=keyValuePair.Value.m_substanceDatas[j].m_scale;

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(go, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTriggerBox triggerBox = go.GetComponent<BaseTriggerBox>();
                        triggerBox.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						go.transform.parent = grids[i].gameObject.transform;
                        triggerBox.groupTransform = grids[i].gameObject.transform;
                        triggerBox.Initialize();
                        allElementList.Add(triggerBox);
                    }
					if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Midi)
					{
						preFab = Resources.Load(BrushsManager.m_midiBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath) as GameObject;
						// Midi pieces get no stored scale here, so the prefab's own scale stays.
						GameObject go = GameObject.Instantiate(preFab);
						go.transform.position = keyValuePair.Value.m_substanceDatas[j].m_position;
                        go.transform.eulerAngles = keyValuePair.Value.m_substanceDatas[j].m_rotation;

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(go, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidi midi = go.GetComponent<BaseMidi>();
                        midi.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						go.transform.parent = grids[i].gameObject.transform;
                        midi.groupTransform = grids[i].gameObject.transform;
                        midi.Initialize();
                        allElementList.Add(midi);
                    }
                }
            }
        }
    }
    //set Levelup connect Pos
    public static void setFutureConnectPos(Transform trans)
    {
        // Only stored here; the next level build moves it into curConnectTrans.
        futureConnectTrans = trans;
    }
    //set Levelup connect Pos
    public static void setLevelUpConnectPos()
    {
        // The connector's grandparent supplies the reference position.
        Transform t = curConnectTrans.parent.parent;
        // Example: a grandparent at (10, 2, 5) puts the connector at (10.5, 2.25, 4.5); LoadLevel
        // subtracts the same offsets, so the next level root lands exactly on (10, 2, 5).
        curConnectTrans.position = new Vector3(t.position.x+0.5f, t.position.y + 0.25f, t.position.z- 0.5f);
    }


    //创建地图信息节点
    public static Grid CreateNode() {
		// The name counts the root's children at call time, so the first grid is Grid_1; map must
		// be set before any call.
		GameObject node = new GameObject("Grid_"+(map.childCount+1));
		Grid grid = node.AddComponent<Grid>();
		node.transform.parent = map;
		// LayerMask.NameToLayer looks the layer up by the name set in the project.
		node.layer=LayerMask.NameToLayer("TileMapGrid");
		return grid;
	}

    //Create_EC 
    public static void setEndlessModuleData()
    {
        // Puts endless mode back at the first level-up row with no level picked, which
        // getLoadLevelID and GetCurrLevelID rely on.
        m_iLoadLevelNum = 0;
        m_iCurrentLevelUp = 1;
        curLevelID = -1;
        LoadLevelID = -1;
        savedLoadLevelID = -1;
        m_iLevelIndex = 0;
        orderLevelList.Clear();
        cycleLevelList.Clear();
        m_bIsLevelUp = false;
    }
    public static void setContinueModuleData()
    {
        // Makes the saved id the newest again so that LoadGridLevel moves it into curLevelID.
        LoadLevelID = savedLoadLevelID;
        // Steps the ordered list back two entries, never below 0: index 5 becomes 3, and index 1
        // becomes 0.
        m_iLevelIndex = m_iLevelIndex - 2;
        if (m_iLevelIndex < 0)
        {
            m_iLevelIndex = 0;
        }
    }
    public static void setLevelUp()
    {
        // Moves to the next LevelUp row, capped at the last one.
        ++m_iCurrentLevelUp;

        // The cap assumes row ids run from 1 up to the row count; for example, with 3 rows, 3
        // rises to 4 and is set back to 3.
        int iMax = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetAllElements().Count;
        if(m_iCurrentLevelUp > iMax)
        {
            m_iCurrentLevelUp = iMax;
        }
    }
    public static int getLoadLevelID()
    {
        LocalModels.Bean.LevelUp_LevelUp t = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(m_iCurrentLevelUp);
        // Comma-separated ids played in order before random picks start.
        string[] levelUpList = t.level.Split(',');
        int iID = 0;
        // Splitting an empty string gives one empty entry, which int.Parse cannot read, so the
        // empty check is needed; the random branch also runs once the index is past the last
        // entry.
        if(levelUpList.Length <= m_iLevelIndex || t.level == string.Empty)
        { 
            int weightTotal = 0;
            string[] weights = t.Weight.Split(',');
            for (int i = 0; i < weights.Length; i++)
            {
                // First pass sums all weights so the roll covers their whole range.
                weightTotal += int.Parse(weights[i]);
            }

            // Random.Range with ints excludes the upper bound, so roll lies in 0..weightTotal-1.
            // Example: Weight "3,5" gives a total of 8 and a roll of 0..7; rolls 0..2 stop at
            // index 0 and rolls 3..7 at index 1.
            int roll = UnityEngine.Random.Range(0, weightTotal);
            // The total is restarted so the second pass can compare the roll against running sums.
            weightTotal = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                weightTotal += int.Parse(weights[i]);
                if (roll < weightTotal)
                {
                    // levelRandom is read at the same index as Weight, so the two lists must line
                    // up entry by entry.
                    string[] lvUpRandom = t.levelRandom.Split(',');
                    iID = int.Parse(lvUpRandom[i]);
                    //不能连续2次相同
                    if (iID == curLevelID)
                    {
                        // The neighbour before the chosen entry is used, wrapping from index 0 to
                        // the last index; for example, with three weights a clash at index 0 takes
                        // entry 2. The replacement is not compared with curLevelID again.
                        int prevIndex = (i - 1) < 0 ? weights.Length - 1 : (i - 1);
                        iID = int.Parse(lvUpRandom[prevIndex]);
                    }
                    // If every weight is 0, no running sum ever exceeds the roll, so the loop ends
                    // without a match and 0 is returned.
                    break;
                }
            }
        }
        else
        {
            // Reads the next ordered entry and moves the index past it, so each call walks one
            // step along the list.
            iID = int.Parse(levelUpList[m_iLevelIndex]);
            ++m_iLevelIndex;
        }

        return iID;
    }
    public static bool hasConditionLevelUp(List<int> iPassList)
    {
        LocalModels.Bean.LevelUp_LevelUp t = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(m_iCurrentLevelUp);
        // Each id in the row's levelRandom list is a condition that has to appear among the passed
        // ids.
        string[] conditionList = t.levelRandom.Split(',');

        string s = string.Empty;
        for (int i = 0; i < conditionList.Length; i++)
        {
            s += conditionList[i] + ";";
        }


        // Returns true only if every listed id is in iPassList. With levelRandom "4,7", a pass
        // list of [7, 4, 9] gives true and [4] gives false; an empty pass list always gives false.
        for (int i = 0; i < conditionList.Length; i++)
        {
            int conditionId = int.Parse(conditionList[i]);
            bool passed = false;
            for (int j = 0; j < iPassList.Count; j++)
            {
                if(iPassList[j] == conditionId)
                {
                    passed = true;
                    break;
                }
            }

            if(passed == false)
            {
                return false;
            }
        }

        return true;
    }

    //Create_New 读取关卡
    public static void LoadGridLevel(bool bIsFirst, bool bIsLevelUp = false)
    {
        LocalModels.Bean.LevelUp_LevelUp t = Singleton<LocalModels.LocalModelManager>.GetSingleton().GetLevelUp_LevelUpModelInstance().GetElementById(m_iCurrentLevelUp);

        // Together with the bIsLevelUp branch below, this leaves m_bIsLevelUp equal to bIsLevelUp.
        if (m_bIsLevelUp == true)
        {
            m_bIsLevelUp = false;
        }

        // Runs before the level ids change, so it sees the values from before this pick.
        GameController.m_gameControl.setCurrentPassLevel();
        // curLevelID has to be updated before getLoadLevelID runs, because the random branch
        // avoids repeating this id.
        curLevelID = LoadLevelID;
        if (bIsLevelUp)
        {
            m_bIsLevelUp = true;
        }
        // Keeps the id being replaced, so GetCurrLevelID and setContinueModuleData can return to
        // it.
        savedLoadLevelID = LoadLevelID;
        LoadLevelID = getLoadLevelID();

        string strFilesName = "level" + LoadLevelID;
        // The id becomes the dictionary key level<id>; the key must exist or the indexer throws.
        tileMap = GameLauncher.dicTempLoadGridLevel[strFilesName];

        //创建时不需要延时
        if (!bIsFirst)
        {
            // Returns with tileMap and LoadLevelID already set, which are what LoadLevel reads
            // when it starts.
            GameController.m_gameControl.startLoadLevel();
            return;
        }

        LevelInfo lv = new LevelInfo();
        List<Grid> grids = new List<Grid>();
        lv.LevelGridParentObj = new GameObject("Level" + LoadLevelID);
        // This local hides the static map field, so CreateNode is not used and grids are parented
        // here directly.
        Transform map = lv.LevelGridParentObj.transform;
        map.parent = GameController.m_gameControl.transform;

        //创建出生点
        for (int i = 0; i < tileMap.m_gridDatas.Count; i++)
        {
            tileMap.m_gridDatas[i].m_gridCellDatasDictionary = TileMapScripTableExtended.ListToDictionary(tileMap.m_gridDatas[i].m_gridCellDatas);
			GameObject node = new GameObject("Grid_" + (map.childCount + 1));
            Grid grid = node.AddComponent<Grid>();
            node.transform.parent = map;
			node.layer=LayerMask.NameToLayer("TileMapGrid");
            grid.m_id = tileMap.m_gridDatas[i].m_id;
            grid.m_x = tileMap.m_gridDatas[i].m_height;
            grid.m_y = tileMap.m_gridDatas[i].m_width;
            grid.transform.position = tileMap.m_gridDatas[i].m_position;
            grid.transform.eulerAngles = tileMap.m_gridDatas[i].m_rotation;
            grid.m_samplingIntervalUp = tileMap.m_gridDatas[i].m_samplingIntervalUp;
            grid.m_samplingIntervalDown = tileMap.m_gridDatas[i].m_samplingIntervalDown;
            grids.Add(grid);
        }
        for (int i = 0; i < tileMap.m_gridDatas.Count; i++)
        {
            grids[i].m_parentGrids = new List<Grid>();
            for (int j = 0; j < tileMap.m_gridDatas[i].m_parentIds.Count; j++)
            {
                grids[i].m_parentGrids.Add(grids[tileMap.m_gridDatas[i].m_parentIds[j]]);
            }
        }
        //遍历
        for (int i = 0; i < tileMap.m_gridDatas.Count; i++)
        {
            foreach (KeyValuePair<Point, GridCellData> keyValuePair in tileMap.m_gridDatas[i].m_gridCellDatasDictionary)
            {
                for (int j = 0; j < keyValuePair.Value.m_substanceDatas.Count; j++)
                {
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Tile)
                    {
                        BrushData brush = BrushsManager.m_tileBrushs[keyValuePair.Value.m_substanceDatas[j].m_id];
                        //使用Pool复用对象
                        Transform tileTrans = PoolManager.instance.levelPool.DoSpawn(brush.m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        if (brush.m_typeClass == typeof(Tile_TurnDirection))
                        {
                            tileTrans.eulerAngles = Vector3.zero;
                        }

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(tileTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTile baseTile = tileTrans.GetComponent<BaseTile>();
                        baseTile.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);

						baseTile.point = keyValuePair.Value.m_point;
						baseTile.groupTransform=grids[i].gameObject.transform;
                        // The root is already active here, so each piece is initialized as soon as
                        // it is read, unlike in LoadLevel.
                        baseTile.Initialize();
                        lv.elementList.Add(baseTile);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Enemy)
                    {
                        //使用Pool复用对象
						Transform enemyTrans = PoolManager.instance.levelPool.DoSpawn (BrushsManager.m_enemyBrushs [keyValuePair.Value.m_substanceDatas [j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas [j].m_position,Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation),grids[i].gameObject.transform);

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(enemyTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseEnemy baseEnemy = enemyTrans.GetComponent<BaseEnemy>();
                        baseEnemy.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                        baseEnemy.groupTransform = grids[i].gameObject.transform;
                        baseEnemy.Initialize();
                        lv.elementList.Add(baseEnemy);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Midground)
                    {
                        //使用Pool复用对象
						Transform midgroundTrans = PoolManager.instance.levelPool.DoSpawn (BrushsManager.m_midgroundBrushs [keyValuePair.Value.m_substanceDatas [j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas [j].m_position,Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation),grids[i].gameObject.transform);

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(midgroundTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidground midground = midgroundTrans.GetComponent<BaseMidground>();
						midground.Read (keyValuePair.Value.m_substanceDatas [j].m_saveAttributes);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Trigger)
                    {
                        //使用Pool复用对象
						Transform triggerTrans = PoolManager.instance.levelPool.DoSpawn (BrushsManager.m_triggerBoxBrushs [keyValuePair.Value.m_substanceDatas [j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas [j].m_position,Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation),grids[i].gameObject.transform);

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(triggerTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTriggerBox triggerBox = triggerTrans.GetComponent<BaseTriggerBox>();
                        triggerBox.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                        triggerBox.groupTransform = grids[i].gameObject.transform;
                        triggerBox.Initialize();
                        lv.elementList.Add(triggerBox);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Midi)
                    {
                        //使用Pool复用对象
						Transform midiTrans = PoolManager.instance.levelPool.DoSpawn (BrushsManager.m_midiBrushs [keyValuePair.Value.m_substanceDatas [j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position,Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation),grids[i].gameObject.transform);

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(midiTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

						BaseMidi midi = midiTrans.gameObject.GetComponent<BaseMidi>();
						midi.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						midi.groupTransform = grids[i].gameObject.transform;
						midi.Initialize();
						lv.elementList.Add(midi);
                    }
                }
            }
        }
        
        // Recorded last, so UnLoadGridLevel counts this level once it is fully built.
        levelInfoList.Add(lv);
        if(bIsFirst == false)
        {
            map.position = new Vector3(curConnectTrans.position.x - 0.5f, curConnectTrans.position.y - 0.25f, curConnectTrans.position.z + 0.5f);
        }
        // The connector registered while building becomes the attach point for the next LoadLevel.
        curConnectTrans = futureConnectTrans;
    }
    /// <summary>
    /// Builds the level LoadGridLevel picked (tileMap) over several frames, its root inactive
    /// until all its pieces are read, then starts them, records it, attaches it at the current
    /// connector and moves the connector on to the one the new level registered. A load started
    /// while another runs waits for it.
    /// </summary>
    public static IEnumerator LoadLevel()
    {
        // The table and id are captured before waiting, because a later LoadGridLevel can
        // overwrite tileMap and LoadLevelID while this run waits.
        TileMapScripTable table = tileMap;
        int levelID = LoadLevelID;
        // Runs one at a time: a second coroutine polls once per frame until the first clears
        // isRun.
        while (isRun)
        {
            yield return null;
        }
        // isRun is cleared only at the very end, so a run has to finish for later loads to
        // proceed.
        isRun = true;
        ++m_iLoadLevelNum;

        LevelInfo lv = new LevelInfo();
        List<Grid> grids = new List<Grid>();
        lv.LevelGridParentObj = new GameObject("Level" + levelID);
        // The root stays inactive while pieces are spawned across frames, so none of them runs
        // before the level is complete.
        lv.LevelGridParentObj.SetActive(false);
        Transform map = lv.LevelGridParentObj.transform;
        map.parent = GameController.m_gameControl.transform;

        // Grid creation and parent linking happen in one frame; only substance spawning is spread
        // across frames.
        for (int i = 0; i < table.m_gridDatas.Count; i++)
        {
            table.m_gridDatas[i].m_gridCellDatasDictionary = TileMapScripTableExtended.ListToDictionary(table.m_gridDatas[i].m_gridCellDatas);
            GameObject node = new GameObject("Grid_" + (map.childCount + 1));
            Grid grid = node.AddComponent<Grid>();
            node.transform.parent = map;
            node.layer = LayerMask.NameToLayer("TileMapGrid");
            grid.m_id = table.m_gridDatas[i].m_id;
            grid.m_x = table.m_gridDatas[i].m_height;
            grid.m_y = table.m_gridDatas[i].m_width;
            grid.transform.position = table.m_gridDatas[i].m_position;
            grid.transform.eulerAngles = table.m_gridDatas[i].m_rotation;
            grid.m_samplingIntervalUp = table.m_gridDatas[i].m_samplingIntervalUp;
            grid.m_samplingIntervalDown = table.m_gridDatas[i].m_samplingIntervalDown;
            grids.Add(grid);
        }
        for (int i = 0; i < table.m_gridDatas.Count; i++)
        {
            grids[i].m_parentGrids = new List<Grid>();
            for (int j = 0; j < table.m_gridDatas[i].m_parentIds.Count; j++)
            {
                grids[i].m_parentGrids.Add(grids[table.m_gridDatas[i].m_parentIds[j]]);
            }
        }
        //分帧创建
        int pieceCount = 0;
        for (int i = 0; i < table.m_gridDatas.Count; i++)
        {
            // Cached once per grid and given to each piece as its group transform.
            Transform gridTrans = grids[i].gameObject.transform;
            foreach (KeyValuePair<Point, GridCellData> keyValuePair in table.m_gridDatas[i].m_gridCellDatasDictionary)
            {
                for (int j = 0; j < keyValuePair.Value.m_substanceDatas.Count; j++)
                {
                    SubstanceData substance = keyValuePair.Value.m_substanceDatas[j];
                    BaseElement element = SpawnElement(substance, gridTrans);
                    // Only tiles carry the cell's point.
                    if (element is BaseTile)
                    {
                        ((BaseTile)element).point = keyValuePair.Value.m_point;
                    }
                    // Midground and unknown types come back null, so they are neither listed nor
                    // initialized.
                    if (element != null)
                    {
                        element.groupTransform = gridTrans;
                        lv.elementList.Add(element);
                    }
                    // Every substance counts, including midground and skipped types. With 25
                    // substances the coroutine pauses after the 10th and the 20th and finishes in
                    // the third frame.
                    if (++pieceCount % 10 == 0)
                    {
                        yield return null;
                    }
                }
            }
        }

        // The pieces start once their level is active, as in a level built in one go: their
        // Awake has run and their children are found.
        lv.LevelGridParentObj.SetActive(true);
        foreach (BaseElement element in lv.elementList)
        {
            // Initialize runs for every listed piece only after activation, in spawn order.
            element.Initialize();
        }
        levelInfoList.Add(lv);
        // The root is placed against the connector as it is at the end of the build, so a
        // setLevelUpConnectPos call made during the build still applies.
        map.position = new Vector3(curConnectTrans.position.x - 0.5f, curConnectTrans.position.y - 0.25f, curConnectTrans.position.z + 0.5f);
        curConnectTrans = futureConnectTrans;
        isRun = false;
    }

    /// <summary>
    /// One piece from the level pool at its stored world pose, its data read; midground pieces
    /// only read theirs and are not returned.
    /// </summary>
    private static BaseElement SpawnElement(SubstanceData substance, Transform gridTrans)
    {
        // The stored Euler angles are turned into the rotation the pool spawns with.
        Quaternion rot = Quaternion.Euler(substance.m_rotation);
        BaseElement element = null;
        Transform trans;
        switch (substance.m_type)
        {
            case (int)TileObjectType.Tile:
                BrushData brush = BrushsManager.m_tileBrushs[substance.m_id];
                trans = PoolManager.instance.levelPool.DoSpawn(brush.m_resourcesPath, substance.m_position, rot, gridTrans);
                // As in the other builders, turn-direction tiles are set to a world rotation of
                // zero after spawning.
                if (brush.m_typeClass == typeof(Tile_TurnDirection))
                {
                    trans.eulerAngles = Vector3.zero;
                }
                element = trans.GetComponent<BaseTile>();
                break;
            case (int)TileObjectType.Enemy:
                trans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_enemyBrushs[substance.m_id].m_resourcesPath, substance.m_position, rot, gridTrans);
                element = trans.GetComponent<BaseEnemy>();
                break;
            case (int)TileObjectType.Midground:
                trans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_midgroundBrushs[substance.m_id].m_resourcesPath, substance.m_position, rot, gridTrans);
                // Midground applies its lighting and read here, because its early return skips the
                // shared steps below.
                User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(trans.gameObject, substance.m_lightingMapSubstanceGroupData);
                trans.GetComponent<BaseMidground>().Read(substance.m_saveAttributes);
                return null;
            case (int)TileObjectType.Trigger:
                trans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_triggerBoxBrushs[substance.m_id].m_resourcesPath, substance.m_position, rot, gridTrans);
                element = trans.GetComponent<BaseTriggerBox>();
                break;
            case (int)TileObjectType.Midi:
                trans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_midiBrushs[substance.m_id].m_resourcesPath, substance.m_position, rot, gridTrans);
                element = trans.GetComponent<BaseMidi>();
                break;
            default:
                // Unknown types spawn nothing.
                return null;
        }
        // Lighting data is applied before the attributes are read, in the same order as the other
        // builders.
        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(trans.gameObject, substance.m_lightingMapSubstanceGroupData);
        element.Read(substance.m_saveAttributes);
        return element;
    }

    //卸载关卡
    public static void UnLoadGridLevel()
    {
        //一般回收一次,回收处本次加载的关卡两次之前,返回到之前关卡时，有两次以内的复用
        int iLV = 2;
        // Debug mode keeps one more level before trimming.
        if (GameLauncher._gameLancher.isDebug)
        {
            iLV = 3;
        }

        // Removes at most the single oldest level per call: with 4 levels and a limit of 2, one
        // call leaves 3.
        if (levelInfoList.Count > iLV)
        {
            LevelInfo lv = levelInfoList[0];
            foreach (BaseElement element in lv.elementList)
            {
                // Listed pieces go back to the pool instead of being destroyed.
                PoolManager.instance.levelPool.Despwan(element.transform);
            }
            lv.elementList.Clear();
            // Destroying the root removes its grids and anything still under them, such as
            // midground pieces, which are not in elementList.
            UnityEngine.Object.Destroy(lv.LevelGridParentObj);
            levelInfoList.RemoveAt(0);
        }
    }
    //回收升级关卡
    public static void UnLoadLevelUp()
    {
        // Removes the level just before the newest: with [A, B, C], B goes. At least two levels
        // must be recorded, or the index is out of range.
        int iLV = levelInfoList.Count - 2;

        foreach (BaseElement element in levelInfoList[iLV].elementList)
        {
            PoolManager.instance.levelPool.Despwan(element.transform);
        }
        levelInfoList[iLV].elementList.Clear();
        UnityEngine.Object.Destroy(levelInfoList[iLV].LevelGridParentObj);
        levelInfoList.RemoveAt(iLV);
    }

    public static void LoadGoldLevel()
    {
        // The integer overload excludes the upper bound, so goldID is 1 or 2 and the table is
        // gold1 or gold2.
        int goldID = UnityEngine.Random.Range(1, 3);
        // This overwrites tileMap, which the other loaders share.
        tileMap = GameLauncher.dicTempLoadGridLevel["gold" + goldID];

        // Replaces goldlevelInfo without releasing the old one, so UnLoadGoldGridLevel should run
        // before another gold level is loaded.
        goldlevelInfo = new LevelInfo();
        List<Grid> grids = new List<Grid>();


        goldlevelInfo.LevelGridParentObj = new GameObject("gold" + goldID);
        Transform map = goldlevelInfo.LevelGridParentObj.transform;
        map.parent = GameController.m_gameControl.transform;

        //创建出生点
        for (int i = 0; i < tileMap.m_gridDatas.Count; i++)
        {
            tileMap.m_gridDatas[i].m_gridCellDatasDictionary = TileMapScripTableExtended.ListToDictionary(tileMap.m_gridDatas[i].m_gridCellDatas);
            GameObject node = new GameObject("Grid_" + (map.childCount + 1));
            Grid grid = node.AddComponent<Grid>();
            node.transform.parent = map;
			node.layer=LayerMask.NameToLayer("TileMapGrid");
            grid.m_id = tileMap.m_gridDatas[i].m_id;
            grid.m_x = tileMap.m_gridDatas[i].m_height;
            grid.m_y = tileMap.m_gridDatas[i].m_width;
            grid.transform.position = tileMap.m_gridDatas[i].m_position;
            grid.transform.eulerAngles = tileMap.m_gridDatas[i].m_rotation;
            grid.m_samplingIntervalUp = tileMap.m_gridDatas[i].m_samplingIntervalUp;
            grid.m_samplingIntervalDown = tileMap.m_gridDatas[i].m_samplingIntervalDown;
            grids.Add(grid);
        }
        for (int i = 0; i < tileMap.m_gridDatas.Count; i++)
        {
            grids[i].m_parentGrids = new List<Grid>();
            for (int j = 0; j < tileMap.m_gridDatas[i].m_parentIds.Count; j++)
            {
                grids[i].m_parentGrids.Add(grids[tileMap.m_gridDatas[i].m_parentIds[j]]);
            }
        }
        //遍历
        for (int i = 0; i < tileMap.m_gridDatas.Count; i++)
        {
            foreach (KeyValuePair<Point, GridCellData> keyValuePair in tileMap.m_gridDatas[i].m_gridCellDatasDictionary)
            {
                for (int j = 0; j < keyValuePair.Value.m_substanceDatas.Count; j++)
                {
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Tile)
                    {
                        BrushData brush = BrushsManager.m_tileBrushs[keyValuePair.Value.m_substanceDatas[j].m_id];
                        //使用Pool复用对象
                        Transform tileTrans = PoolManager.instance.levelPool.DoSpawn(brush.m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        if (brush.m_typeClass == typeof(Tile_TurnDirection))
                        {
                            tileTrans.eulerAngles = Vector3.zero;
                        }

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(tileTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTile baseTile = tileTrans.GetComponent<BaseTile>();
                        baseTile.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);

                        baseTile.point = keyValuePair.Value.m_point;
                        baseTile.groupTransform = grids[i].gameObject.transform;
                        baseTile.Initialize();
                        // Gold pieces are listed only in goldlevelInfo, where UpdateMap ticks them
                        // and UnLoadGoldGridLevel releases them.
                        goldlevelInfo.elementList.Add(baseTile);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Enemy)
                    {
                        //使用Pool复用对象
                        Transform enemyTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_enemyBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(enemyTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseEnemy baseEnemy = enemyTrans.GetComponent<BaseEnemy>();
                        baseEnemy.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                        baseEnemy.groupTransform = grids[i].gameObject.transform;
                        baseEnemy.Initialize();
                        goldlevelInfo.elementList.Add(baseEnemy);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Midground)
                    {
                        //使用Pool复用对象
                        Transform midgroundTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_midgroundBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(midgroundTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidground midground = midgroundTrans.GetComponent<BaseMidground>();
                        midground.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Trigger)
                    {
                        //使用Pool复用对象
                        Transform triggerTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_triggerBoxBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(triggerTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTriggerBox triggerBox = triggerTrans.GetComponent<BaseTriggerBox>();
                        triggerBox.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                        triggerBox.groupTransform = grids[i].gameObject.transform;
                        triggerBox.Initialize();
                        goldlevelInfo.elementList.Add(triggerBox);
                    }
                    if (keyValuePair.Value.m_substanceDatas[j].m_type == (int)TileObjectType.Midi)
                    {
                        //使用Pool复用对象
                        Transform midiTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_midiBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(midiTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidi midi = midiTrans.gameObject.GetComponent<BaseMidi>();
                        midi.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
                        midi.groupTransform = grids[i].gameObject.transform;
                        midi.Initialize();
                        goldlevelInfo.elementList.Add(midi);
                    }
                }
            }
        }

        // The root is placed relative to the ball: 10.5 to its left, 20 above it and 7.5 further
        // along z.
        map.position = new Vector3(Ball.theBall.transform.position.x - 10.5f, Ball.theBall.transform.position.y + 20, Ball.theBall.transform.position.z + 7.5f);
    }

    public static void UnLoadGoldGridLevel()
    {
        // The null check makes repeated calls harmless, since the field is cleared after the first
        // release.
        if (goldlevelInfo != null)
        {
            foreach (BaseElement element in goldlevelInfo.elementList)
            {
                PoolManager.instance.levelPool.Despwan(element.transform);
            }
            goldlevelInfo.elementList.Clear();
            UnityEngine.Object.Destroy(goldlevelInfo.LevelGridParentObj);
            goldlevelInfo = null;
        }
    }

	//Create_New 训练场读取关卡
	public static void LoadTrainingGridLevel(int mLevelID)
	{
        // Sets curLevelID directly and leaves LoadLevelID and the level-up state untouched.
        curLevelID = mLevelID;
        tileMap = GameLauncher.dicTempLoadGridLevel["level" + curLevelID];
		LevelInfo lv = new LevelInfo();
		List<Grid> grids = new List<Grid>();
		lv.LevelGridParentObj = new GameObject("Level"+curLevelID);
		Transform map = lv.LevelGridParentObj.transform;
		// Falls back to the scene root when no GameController exists.
		if (GameController.m_gameControl != null) 
		{
			map.parent=GameController.m_gameControl.transform;
		} 
		else 
		{
			map.parent = null;
		}
		//创建出生点
		for (int i = 0; i < tileMap.m_gridDatas.Count; i++){
			tileMap.m_gridDatas[i].m_gridCellDatasDictionary=TileMapScripTableExtended.ListToDictionary(tileMap.m_gridDatas[i].m_gridCellDatas);
			GameObject node=new GameObject("Grid_"+(map.childCount+1));
			Grid grid=node.AddComponent<Grid>();
			node.transform.parent=map;
			node.layer=LayerMask.NameToLayer("TileMapGrid");
			grid.m_id=tileMap.m_gridDatas[i].m_id;
			grid.m_x=tileMap.m_gridDatas[i].m_height;
			grid.m_y=tileMap.m_gridDatas[i].m_width;
			grid.transform.position=tileMap.m_gridDatas[i].m_position;
            grid.transform.eulerAngles = tileMap.m_gridDatas[i].m_rotation;
			grid.m_samplingIntervalUp=tileMap.m_gridDatas[i].m_samplingIntervalUp;
			grid.m_samplingIntervalDown=tileMap.m_gridDatas[i].m_samplingIntervalDown;
			grids.Add(grid);
		}
		for (int i = 0; i < tileMap.m_gridDatas.Count; i++) {
			grids[i].m_parentGrids=new List<Grid>();
			for (int j = 0; j < tileMap.m_gridDatas[i].m_parentIds.Count; j++) {
				grids[i].m_parentGrids.Add(grids[tileMap.m_gridDatas[i].m_parentIds[j]]);
			}
		}
		//遍历
		for (int i = 0; i < tileMap.m_gridDatas.Count; i++){
			foreach (KeyValuePair<Point,GridCellData> keyValuePair in tileMap.m_gridDatas[i].m_gridCellDatasDictionary){
				for (int j = 0; j < keyValuePair.Value.m_substanceDatas.Count; j++) {
                    GameObject preFab = null;
					if(keyValuePair.Value.m_substanceDatas[j].m_type==(int)TileObjectType.Tile)
					{
                        BrushData brush = BrushsManager.m_tileBrushs[keyValuePair.Value.m_substanceDatas[j].m_id];
                        //使用Pool复用对象
                        Transform tileTrans = PoolManager.instance.levelPool.DoSpawn(brush.m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        if (brush.m_typeClass == typeof(Tile_TurnDirection))
                        {
                            tileTrans.eulerAngles = Vector3.zero;
                        }

                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(tileTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTile baseTile = tileTrans.GetComponent<BaseTile>();
                        baseTile.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);

						baseTile.point = keyValuePair.Value.m_point;
						baseTile.groupTransform=grids[i].gameObject.transform;
                        baseTile.Initialize();
						lv.elementList.Add(baseTile);
						//复原正常使用路径集合（注意：以后在创建该元素时要添加到该集合中）
						if(!roadElementList.Contains(baseTile))
						{
							roadElementList.Add(baseTile);
						}

					}
					if(keyValuePair.Value.m_substanceDatas[j].m_type==(int)TileObjectType.Enemy)
					{
                        //使用Pool复用对象
                        Transform enemyTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_enemyBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(enemyTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseEnemy baseEnemy = enemyTrans.GetComponent<BaseEnemy>();
                        baseEnemy.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						baseEnemy.groupTransform = grids[i].gameObject.transform;
                        baseEnemy.Initialize();
						lv.elementList.Add(baseEnemy);


					}
					if(keyValuePair.Value.m_substanceDatas[j].m_type==(int)TileObjectType.Midground)
					{
                        //使用Pool复用对象
                        Transform midgroundTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_midgroundBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(midgroundTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidground midground = midgroundTrans.GetComponent<BaseMidground>();
                        midground.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);

					}
					if(keyValuePair.Value.m_substanceDatas[j].m_type==(int)TileObjectType.Trigger)
					{
                        //使用Pool复用对象
                        Transform triggerTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_triggerBoxBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(triggerTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseTriggerBox triggerBox = triggerTrans.GetComponent<BaseTriggerBox>();
                        triggerBox.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						triggerBox.groupTransform = grids[i].gameObject.transform;
                        triggerBox.Initialize();
						lv.elementList.Add(triggerBox);
					}
					if(keyValuePair.Value.m_substanceDatas[j].m_type==(int)TileObjectType.Midi)
					{
                        //使用Pool复用对象
                        Transform midiTrans = PoolManager.instance.levelPool.DoSpawn(BrushsManager.m_midiBrushs[keyValuePair.Value.m_substanceDatas[j].m_id].m_resourcesPath, keyValuePair.Value.m_substanceDatas[j].m_position, Quaternion.Euler(keyValuePair.Value.m_substanceDatas[j].m_rotation), grids[i].gameObject.transform);
                        User.LightingMap.LightingMapManager.SetSubstanceGroupDataByGameOject(midiTrans.gameObject, keyValuePair.Value.m_substanceDatas[j].m_lightingMapSubstanceGroupData);

                        BaseMidi midi = midiTrans.gameObject.GetComponent<BaseMidi>();
                        midi.Read(keyValuePair.Value.m_substanceDatas[j].m_saveAttributes);
						midi.groupTransform = grids[i].gameObject.transform;
                        midi.Initialize();
						lv.elementList.Add(midi);
					}
				}
			}
		}
        // Recorded like an endless level, so the unload methods and UpdateMap handle it the same
        // way.
        levelInfoList.Add(lv);
        // The root is not moved to a connector; the connector registered while building is only
        // carried forward.
        curConnectTrans = futureConnectTrans;
        map.gameObject.SetActive(true);
	}
    //销毁地图配置数据
    public static void DeleteMap() {
        // Debug mode keeps everything.
        if (GameLauncher._gameLancher.isDebug) return;
        foreach (BaseElement element in allElementList) {
            // Destroy on a component removes only that component; its GameObject goes with the
            // ALLMAP root below.
            UnityEngine.Object.Destroy(element);
        }

		allElementList.Clear ();
		roadElementList.Clear ();

		// Unity's overloaded truth test is false when the root is unset or already destroyed.
		if (map)
        {
			UnityEngine.Object.Destroy (map.gameObject);	
		}

        // Pooled levels are despawned and their roots destroyed; the gold level is left to
        // UnLoadGoldGridLevel.
        foreach (LevelInfo lv in levelInfoList)
        {
            foreach (BaseElement be in lv.elementList)
            {
                PoolManager.instance.levelPool.Despwan(be.transform);
            }
            lv.elementList.Clear();
            UnityEngine.Object.Destroy(lv.LevelGridParentObj);
        }
        levelInfoList.Clear();
    }

    //恢复地图数据
    public static void ResetMap()
    {
        //删除所有状态复位
        if (!GameLauncher._gameLancher.isDebug)
        {
            // Full endless-mode reset, then a synchronous build of the first level at the first
            // LevelUp row.
            setEndlessModuleData();
            // After the reset both ids are -1, so the new pick is what GetCurrLevelID returns.
            LoadGridLevel(true);
        }
    }

    //恢复地图数据
    public static void ContinueMap()
    {
        //删除所有状态复位
        if (!GameLauncher._gameLancher.isDebug)
        {
            // Trace: LoadLevelID becomes the saved id S, then LoadGridLevel makes S both
            // curLevelID and savedLoadLevelID and picks a new id from the rewound index.
            setContinueModuleData();
            LoadGridLevel(true);
        }
    }

    /// <summary>
    /// 更新场景
    /// </summary>
    public static void UpdateMap()
    {
        if (GameLauncher._gameLancher.isDebug)
            return;
        // Indexed loop over Output-built elements, then every pooled level, then the gold level.
        for (int i = 0; i < allElementList.Count; i++)
        {
            allElementList[i].UpdateElement();
        }
        // foreach throws if levelInfoList or an elementList changes during the loop, so
        // UpdateElement must not load or unload levels.
        foreach (LevelInfo lv in levelInfoList)
        {
            foreach (BaseElement be in lv.elementList)
            {
                be.UpdateElement();
            }
        }
        if (goldlevelInfo != null)
        {
            foreach (BaseElement be in goldlevelInfo.elementList)
            {
                be.UpdateElement();
            }
        }
        // Clearing the cache on each update makes the next OutputTileMapScripTable call fetch the
        // table again by the name it is given.
        tileMapScripTable = null;
    }

	/// <summary>
	/// Lets OutputTileMapScripTable take a different table name without waiting for UpdateMap to
	/// clear the cache.
	/// </summary>
	public static void ForceCleartileMapScripTable(){
		tileMapScripTable = null;
	}

}
