/*
 * Covers level data from boot to play. StartRun boots, switches to endless mode and resets, which
 * builds the first level under the GameController. Piece finds a piece by name prefix and
 * position. The tests then check where pieces land, how streamed levels attach and unload, how the
 * next level is drawn, and how the init state rebuilds the run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests : SceneTest
    {
        // The game boots (reading the levels over frames, then the menu makes the controller); an
        // endless run is then reset, which builds its first level.
        static GameController StartRun(List<float> progress = null)
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            // The level dictionary is cleared before any frame runs, so it shows only what this
            // boot reads.
            GameLauncher.dicTempLoadGridLevel.Clear();
            // Loading progress is collected only while the boot runs; the listener is removed
            // before the run begins.
            System.Action<object> onLoading = o => { if (progress != null) progress.Add((float)o); };
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnLoading, onLoading);
            PlayerLoop.Run(3f);
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnLoading, onLoading);
            // The mode is set before the reset, so the reset builds an endless run; one frame lets
            // the build finish.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameMode, GameMode.InfiniteMode);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_RESET);
            PlayerLoop.Tick(1f / 60f);
            return GameController.m_gameControl;
        }

        /// <summary>
        /// Piece returns the first transform under the named level whose name starts with the
        /// prefix and which lies within 0.001 of pos, or null if none does. The level itself must
        /// exist.
        /// </summary>
        static Transform Piece(string level, string name, Vector3 pos)
        {
            foreach (Transform t in GameObject.Find(level).GetComponentsInChildren<Transform>())
            {
                if (t.name.StartsWith(name) && Vector3.Distance(t.position, pos) < 1e-3f)
                {
                    return t;
                }
            }
            return null;
        }

        [Fact]
        public void LoadingReadsEveryLevelAndTheFirstLevelPutsItsPiecesWhereTheDataSays()
        {
            List<float> progress = new List<float>();
            StartRun(progress);
            // Seven levels are read, with one progress report for each, and the last report is 1.
            Assert.Equal(new[] { "gold1", "gold2", "level0", "level1", "level2", "level3", "level4" }, new SortedSet<string>(GameLauncher.dicTempLoadGridLevel.Keys));
            Assert.Equal(7, progress.Count);
            Assert.Equal(1f, progress[6]);
            Assert.Equal(1, RevertMap.LoadLevelID);
            Assert.Equal(TurnDirection.RIGHT, Piece("Level1", "Tile_TurnDirectionRight", new Vector3(0, -1, 14)).GetComponent<Tile_TurnDirection>().m_turnDirection);
            Assert.NotNull(Piece("Level1", "TriggerGold", new Vector3(0, -0.25f, 10)).GetComponent<TriggerGold>());
            Assert.NotNull(Piece("Level1", "Tile_LevelUp", new Vector3(24, -1, 49)));
        }

        // Levels 2, 3 and 4, built as the training builds a level, hold each substance of their data
        // as an element of its brush's class where the data puts it; between them they hold every
        // kind of piece.
        [Fact]
        public void TheLevelsHoldEveryKindOfPieceWhereTheirDataSays()
        {
            StartRun();
            HashSet<System.Type> kinds = new HashSet<System.Type>();
            // The brush arrays are taken in this order and indexed by substance.m_type; m_id then
            // picks the brush whose class the piece must have.
            var brushs = new[] { User.TileMap.BrushsManager.m_tileBrushs, User.TileMap.BrushsManager.m_enemyBrushs, User.TileMap.BrushsManager.m_midgroundBrushs, User.TileMap.BrushsManager.m_triggerBoxBrushs };
            foreach (int id in new[] { 2, 3, 4 })
            {
                RevertMap.LoadTrainingGridLevel(id);
                BaseElement[] elements = GameObject.Find("Level" + id).GetComponentsInChildren<BaseElement>(true);
                foreach (GridData grid in GameLauncher.dicTempLoadGridLevel["level" + id].m_gridDatas)
                {
                    foreach (GridCellData cell in grid.m_gridCellDatas)
                    {
                        foreach (SubstanceData substance in cell.m_substanceDatas)
                        {
                            System.Type kind = brushs[substance.m_type][substance.m_id].m_typeClass;
                            // The by-distance pieces wait aside until the ball comes near (TileEnemyTests).
                            bool waitsAside = kind == typeof(Tile_MoveAllDirByDistance) || kind == typeof(Enemy_MoveAllDirByDistance);
                            // Every substance needs an element of exactly its class within 0.001
                            // of its data position. The by-distance classes only need to exist.
                            Assert.True(System.Array.Exists(elements, e => e.GetType() == kind && (waitsAside || Vector3.Distance(e.transform.position, substance.m_position) < 1e-3f)), kind + " at " + substance.m_position);
                            kinds.Add(kind);
                        }
                    }
                }
            }
            // Every listed kind has to appear in the three levels; the levels may hold more kinds.
            Assert.Subset(kinds, new HashSet<System.Type> { typeof(Tile_CycleLR), typeof(Tile_LevelUpForced), typeof(Tile_FreeTransformation), typeof(Tile_MoveAllDirByDistance),
                typeof(NormalEnemy), typeof(Enemy_Anim), typeof(Enemy_DropRock), typeof(Enemy_MoveAllDirByDistance),
                typeof(CameraFollow_Pos), typeof(CameraFollow_Rotation), typeof(PathTrigger_Glowworm), typeof(TriggerFly), typeof(PathTrigger_LongPress), typeof(TriggerJump),
                typeof(TriggerAchievement), typeof(PathTriggerFly), typeof(Trigger_MoveAllDirByTrigger), typeof(DangerTipTrigger), typeof(Trigger_Scene1Anim), typeof(TriggerProgress),
                typeof(TriggerChangeSceneSetting), typeof(TriggerChangeShader), typeof(TriggerChangeSkyShader), typeof(Trigger_FreeTransformation), typeof(TriggerRandomCurrency) });
        }

        [Fact]
        public void AStreamedLevelAttachesAtTheConnectorAndUnloadingKeepsTheNewestTwo()
        {
            GameController controller = StartRun();
            // The streamed level becomes the controller's last child and is active after half a
            // second.
            RevertMap.LoadGridLevel(false);
            PlayerLoop.Run(0.5f);
            Transform second = controller.transform.GetChild(controller.transform.childCount - 1);
            Assert.True(second.gameObject.activeSelf);
            // level1 ends at tile (24,-1,51); its connector puts the next level's origin one tile on.
            Near(new Vector3(24, 0, 52), second.position);
            Assert.NotNull(Piece(second.name, "Tile_Normal", new Vector3(24, -1, 52)));

            // A second stream adds a third, different level. Unloading then drops Level1, the
            // oldest, and keeps the second.
            RevertMap.LoadGridLevel(false);
            PlayerLoop.Run(0.5f);
            Assert.NotEqual(second.name, controller.transform.GetChild(controller.transform.childCount - 1).name);
            RevertMap.UnLoadGridLevel();
            PlayerLoop.Run(0.1f);
            Assert.Null(GameObject.Find("Level1"));
            Assert.NotNull(GameObject.Find(second.name));
        }

        [Fact]
        public void TheLevelPickTakesTheOrderedIdsThenDrawsByWeightNeverTheSameTwice()
        {
            // At level-up 3 the first pick is the ordered id 3.
            RevertMap.setEndlessModuleData();
            RevertMap.m_iCurrentLevelUp = 3;
            Assert.Equal(3, RevertMap.getLoadLevelID());
            int[] counts = new int[5];
            for (int i = 0; i < 4000; i++)
            {
                // Resetting the current id before each draw keeps the never-twice rule out of the
                // weighting; the counts array is indexed by level id 0 to 4.
                RevertMap.curLevelID = -1;
                counts[RevertMap.getLoadLevelID()]++;
            }
            // Weight "4,3,3" over levelRandom "1,4,3".
            Assert.InRange(counts[1] / 4000f, 0.37f, 0.43f);
            Assert.InRange(counts[3] / 4000f, 0.27f, 0.33f);
            // With level 4 current, 200 draws never give 4 again.
            RevertMap.curLevelID = 4;
            for (int i = 0; i < 200; i++)
            {
                Assert.NotEqual(4, RevertMap.getLoadLevelID());
            }
        }

        // The init state, sent to a controller that woke up already, builds the ball, the camera
        // rig and the first level anew in place of the old ones.
        [Fact]
        public void TheInitStateRebuildsTheBallCameraAndFirstLevelInPlaceOfTheOld()
        {
            GameController controller = StartRun();
            // The init state reaches a controller that is already running; one frame later the
            // static Ball and CameraManager are the only ones under it, and Level1 appears once.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_INIT);
            PlayerLoop.Tick(1f / 60f);
            Assert.Equal(Ball.theBall, Assert.Single(controller.GetComponentsInChildren<Ball>()));
            Assert.Equal(CameraManager.cameraManager, Assert.Single(controller.GetComponentsInChildren<CameraManager>()));
            Assert.Single(controller.GetComponentsInChildren<Transform>(), t => t.name == "Level1");
        }
    }
}
