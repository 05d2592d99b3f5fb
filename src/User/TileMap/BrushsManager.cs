/*
 * Static lookup tables that map an integer brush id to a prefab path and a behaviour type. There
 * is one table per object category: tiles, enemies, midground, trigger boxes and midi. Callers
 * pass a TileObjectType and an id. GetBrushDatasByType selects the table, and
 * GetBrushDataByTypeAddBrushID looks up the id in it, returning null when the id is absent. The
 * tables are built once, when the class is first touched, and they are returned by reference,
 * never copied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace User.TileMap {
    /// <summary>
    /// One brush entry: the id, the path of its prefab, and the component type that drives it.
    /// </summary>
    [Serializable]
    public class BrushData {

        /// <summary>
        /// Only stored and printed. Lookups go by the dictionary key, and nothing checks that this
        /// field matches the key.
        /// </summary>
        public int m_id;
        /// <summary>
        /// Slash-separated path of the form Brush/Level1/&lt;category&gt;/&lt;name&gt;. It is only
        /// stored here.
        /// </summary>
        public string m_resourcesPath;
        /// <summary>
        /// The behaviour type for the brush. Several ids share a type and differ only in their
        /// prefab path.
        /// </summary>
        public Type m_typeClass;

        /// <summary>
        /// Stores the arguments as given, without any checks.
        /// </summary>
        public BrushData(int id,string resourcesPath,Type typeClass) {
            m_id = id;
            m_resourcesPath = resourcesPath;
            m_typeClass = typeClass;
        }

        /// <summary>
        /// Needs a non-null m_typeClass, because ToString is called on it.
        /// </summary>
        public override string ToString() {
            return "BrushData(" + m_id + "," + m_resourcesPath + "," + m_typeClass.ToString() + ")";
        }
    }


    /// <summary>
    /// Holds only static data and static lookups, so every caller reads the same shared tables.
    /// </summary>
    public class BrushsManager {

        /// <summary>
        /// Tile brushes. Keys are sparse (1–5, 8–11, 14–18, 64–72, 81–86, 100), and lookups miss on
        /// any gap. Direction variants such as ids 2, 3, 4 and 11 share Tile_TurnDirection and
        /// differ only by prefab. The collection initializer calls Add, so a repeated key throws
        /// while the class is being initialized, and every table becomes unusable.
        /// </summary>
        public static Dictionary<int, BrushData> m_tileBrushs = new Dictionary<int, BrushData>() {
            { 1,new BrushData( 1,"Brush/Level1/Tile/Tile_Normal", typeof(NormalTile))                   },
            { 2,new BrushData( 2,"Brush/Level1/Tile/Tile_TurnDirectionLeft",typeof(Tile_TurnDirection))},
            { 3,new BrushData( 3,"Brush/Level1/Tile/Tile_TurnDirectionRight",typeof(Tile_TurnDirection))},
            { 4,new BrushData( 4,"Brush/Level1/Tile/Tile_TurnDirectionFront",typeof(Tile_TurnDirection))},
            { 5,new BrushData( 5,"Brush/Level1/Tile/Tile_Grass",typeof(NormalTile))                     },
            { 8,new BrushData( 8,"Brush/Level1/Tile/Tile_NormalJump", typeof(Tile_NormalJump))          },
            { 9,new BrushData( 9,"Brush/Level1/Tile/Tile_MoveLeft", typeof(Tile_MoveAllDir))            },
            { 10,new BrushData( 10,"Brush/Level1/Tile/Tile_CycleMoveLeft",typeof(Tile_CycleLR))         },
            { 11,new BrushData( 11,"Brush/Level1/Tile/Tile_TuenDirectionBack",typeof(Tile_TurnDirection))  },
            { 14,new BrushData( 14,"Brush/Level1/Tile/Tile_MoveUp",  typeof(Tile_MoveAllDir))  },
            { 15,new BrushData( 15,"Brush/Level1/Tile/Tile_MoveDown",  typeof(Tile_MoveAllDir))  },
            { 16,new BrushData( 16,"Brush/Level1/Tile/Tile_MoveRight",  typeof(Tile_MoveAllDir))  },
            { 17,new BrushData( 17,"Brush/Level1/Tile/Tile_MoveForward",   typeof(Tile_MoveAllDir))  },
            { 18,new BrushData( 18,"Brush/Level1/Tile/Tile_MoveBackward", typeof(Tile_MoveAllDir))  },
            { 64,new BrushData( 64,"Brush/Level1/Tile/Tile_JumpToPoint", typeof(Tile_JumpToPoint))  },
            { 65,new BrushData( 65,"Brush/Level1/Tile/Tile_LevelUp", typeof(Tile_LevelUp))			 },
            { 66,new BrushData( 66,"Brush/Level1/Tile/Tile_LevelUpForced", typeof(Tile_LevelUpForced))	 },
            { 67,new BrushData( 67,"Brush/Level1/Tile/Tile_EnterGoldLevel", typeof(Tile_EnterGoldLevel))	 },
            { 68,new BrushData( 68,"Brush/Level1/Tile/Tile_JumpToPointRight", typeof(Tile_JumpToPoint))	 },
            { 69,new BrushData( 69,"Brush/Level1/Tile/Tile_JumpToPointLeft", typeof(Tile_JumpToPoint))	 },
            { 70,new BrushData( 70,"Brush/Level1/Tile/Tile_EnterGoldLevelAppear", typeof(Tile_EnterGoldLevel))	 },
            { 71,new BrushData( 71,"Brush/Level1/Tile/Tile_JumpToPointHigh", typeof(Tile_JumpToPoint))	 },
            { 72,new BrushData( 72,"Brush/Level1/Tile/Tile_JumpToPointFly", typeof(Tile_JumpToPoint))	 },
            { 81,new BrushData( 81,"Brush/Level1/Tile/Tile_FreeTransformation", typeof(Tile_FreeTransformation))},
            { 82,new BrushData( 82,"Brush/Level1/Tile/Tile_FreeTransformationKuang",typeof(Tile_FreeTransformation))},
            { 83,new BrushData( 82,"Brush/Level1/Tile/Tile_FreeTransformationshort",typeof(Tile_FreeTransformation))},
            { 84,new BrushData( 84,"Brush/Level1/Tile/Tile_FreeTransformation84",typeof(Tile_FreeTransformation))},
            { 85,new BrushData( 85,"Brush/Level1/Tile/Tile_FreeTransformation85",typeof(Tile_FreeTransformation))},
            { 86,new BrushData( 86,"Brush/Level1/Tile/Tile_FreeTransformation86",typeof(Tile_FreeTransformation))},
            { 100,new BrushData( 100,"Brush/Level1/Tile/Tile_MoveDirByDistance", typeof(Tile_MoveAllDirByDistance))}
        };
        /// <summary>
        /// Enemy brushes. The entries are not in key order, which has no effect on lookup.
        /// </summary>
        public static Dictionary<int, BrushData> m_enemyBrushs = new Dictionary<int, BrushData>() {
            { 1,new BrushData( 1,"Brush/Level1/Enemy/Enemy_Normal", typeof(NormalEnemy))                }
            ,{ 7,new BrushData( 7,"Brush/Level1/Enemy/Enemy_Chomper", typeof(Enemy_Anim))}
            ,{ 2,new BrushData( 2,"Brush/Level1/Enemy/Enemy_DropRock", typeof(Enemy_DropRock))}
            ,{ 52,new BrushData( 52,"Brush/Level1/Enemy/Enemy_MoveDirByDistance", typeof(Enemy_MoveAllDirByDistance))}
        };
        /// <summary>
        /// Midground brushes. The only entry uses NormalEnemy as its behaviour type.
        /// </summary>
        public static Dictionary<int, BrushData> m_midgroundBrushs = new Dictionary<int, BrushData>() {
            { 1,new BrushData( 1,"Brush/Level1/Midground/Mid_Normal", typeof(NormalEnemy))                }
        };
        /// <summary>
        /// Trigger-box brushes. Ids 9 and 11 point to the same prefab and type, while 69 and 201
        /// share TriggerMoveCamera through different prefabs. Many Trigger_FreeTransformation
        /// entries (122–141) take their prefabs from the Brush/Level1/Midi folder rather than
        /// TriggerBox. The keys run past 1000, and 1001 sits out of order.
        /// </summary>
        public static Dictionary<int, BrushData> m_triggerBoxBrushs = new Dictionary<int, BrushData>() {
           { 1,new BrushData( 1,"Brush/Level1/TriggerBox/PathTrigger_LV1_A1_Right", typeof(PathTrigger))}
            ,{ 26,new BrushData( 26,"Brush/Level1/TriggerBox/PathTrigger_LV1_A1_Right1", typeof(PathTrigger))}
            ,{ 2,new BrushData( 2,"Brush/Level1/TriggerBox/CameraFollow_Pos", typeof(CameraFollow_Pos))}
            ,{ 3,new BrushData( 3,"Brush/Level1/TriggerBox/CameraFollow_Rotation", typeof(CameraFollow_Rotation))}
            ,{ 5,new BrushData( 5,"Brush/Level1/TriggerBox/PathTrigger_MoveCurve", typeof(TriggerMoveRadian))}
            ,{ 6,new BrushData( 6,"Brush/Level1/TriggerBox/PathTrigger_GlowWorm", typeof(PathTrigger_Glowworm))}
            ,{ 7,new BrushData( 7,"Brush/Level1/TriggerBox/PathTrigger_Fly", typeof(TriggerFly))}
            ,{ 8,new BrushData( 8,"Brush/Level1/TriggerBox/PathTrigger_RootPath", typeof(PathTrigger_LongPress))}
            ,{ 9,new BrushData( 9,"Brush/Level1/TriggerBox/TriggerAutoJump", typeof(TriggerJump))}
            ,{ 10,new BrushData( 10,"Brush/Level1/TriggerBox/Trigger_FallingBlock", typeof(TriggerFallingBlock))}
            ,{ 11,new BrushData( 11,"Brush/Level1/TriggerBox/TriggerAutoJump", typeof(TriggerJump))}
            ,{ 12,new BrushData( 12,"Brush/Level1/TriggerBox/TriggerAutoJump 1", typeof(TriggerJump))}
            ,{ 13,new BrushData( 13,"Brush/Level1/TriggerBox/TriggerAchievement", typeof(TriggerAchievement))}
            ,{ 14,new BrushData( 14,"Brush/Level1/TriggerBox/TriggerGold", typeof(TriggerGold))}
            ,{ 15,new BrushData( 15,"Brush/Level1/TriggerBox/TriggerDiamond", typeof(TriggerDiamond))}
            ,{ 16,new BrushData( 16,"Brush/Level1/TriggerBox/TriggerFatiguePoint", typeof(TriggerFatiguePoint))}
            ,{ 27,new BrushData( 27,"Brush/Level1/TriggerBox/PathTrigger_LV1_A1_Right_Fly", typeof(PathTriggerFly))}
            ,{ 28,new BrushData( 28,"Brush/Level1/TriggerBox/Trigger_MoveDirByTrigger", typeof(Trigger_MoveAllDirByTrigger))}
            ,{ 29,new BrushData( 29,"Brush/Level1/TriggerBox/DangerTipTrigger", typeof(DangerTipTrigger))}
            ,{ 30,new BrushData( 30,"Brush/Level1/TriggerBox/TriggerDie", typeof(TriggerDie))}
            ,{ 40,new BrushData( 40,"Brush/Level1/TriggerBox/TriggerOutGoldLevel", typeof(TriggerOutGoldLevel))}
            ,{ 41,new BrushData( 41,"Brush/Level1/TriggerBox/TriggerEndGoldLevel", typeof(TriggerEndGoldLevel))}

            ,{ 64,new BrushData( 64,"Brush/Level1/TriggerBox/Trigger_Scene1Anim", typeof(Trigger_Scene1Anim))}
            ,{ 65,new BrushData( 65,"Brush/Level1/TriggerBox/TriggerKey", typeof(TriggerKey))} 
            ,{ 66,new BrushData( 66,"Brush/Level1/TriggerBox/TriggerDoor", typeof(TriggerDoor))}
            ,{ 67,new BrushData( 67,"Brush/Level1/TriggerBox/TriggerProgress", typeof(TriggerProgress))}
            ,{ 68,new BrushData( 68,"Brush/Level1/TriggerBox/TriggerCollect", typeof(TriggerCollect))}
            ,{ 69,new BrushData( 69,"Brush/Level1/TriggerBox/TriggerMoveCamera", typeof(TriggerMoveCamera))}
            ,{ 70,new BrushData( 70,"Brush/Level1/TriggerBox/TriggerLoadAndUnload", typeof(TriggerLoadAndUnLoad))}
            ,{ 71,new BrushData( 71,"Brush/Level1/TriggerBox/TriggerConnectPoint", typeof(TriggerConnectPoint))}
            ,{ 72,new BrushData( 72,"Brush/Level1/TriggerBox/TriggerChangeSceneSetting", typeof(TriggerChangeSceneSetting))}
            ,{ 73,new BrushData( 73,"Brush/Level1/TriggerBox/TriggerChangeShader", typeof(TriggerChangeShader))}
            ,{ 74,new BrushData( 74,"Brush/Level1/TriggerBox/TriggerChangeSkyShader", typeof(TriggerChangeSkyShader))}
            ,{ 75,new BrushData( 75,"Brush/Level1/TriggerBox/GuideStopTrigger", typeof(GuideStopTrigger))}

            ,{ 101,new BrushData( 101,"Brush/Level1/TriggerBox/TriggerKeyQi2-1", typeof(TriggerKey))}
            ,{ 102,new BrushData( 102,"Brush/Level1/TriggerBox/TriggerDoorQi2-1", typeof(TriggerDoor))}
            ,{ 103,new BrushData( 103,"Brush/Level1/TriggerBox/TriggerDoorQi3-1", typeof(TriggerDoor))}
            ,{ 104,new BrushData( 104,"Brush/Level1/TriggerBox/TriggerKeyQi3-1", typeof(TriggerKey))}
            ,{ 105,new BrushData( 105,"Brush/Level1/TriggerBox/TriggerKeyQi4-1", typeof(TriggerKey))}
            ,{ 106,new BrushData( 106,"Brush/Level1/TriggerBox/TriggerDoorQi4-1", typeof(TriggerDoor))}

            ,{ 121,new BrushData( 121,"Brush/Level1/TriggerBox/Trigger_FreeTransformation", typeof(Trigger_FreeTransformation))}
            ,{ 122,new BrushData( 122,"Brush/Level1/Midi/Trigger_new122", typeof(Trigger_FreeTransformation))}
            ,{ 123,new BrushData( 123,"Brush/Level1/Midi/Trigger_new123", typeof(Trigger_FreeTransformation))}
            ,{ 124,new BrushData( 124,"Brush/Level1/Midi/Trigger_new124", typeof(Trigger_FreeTransformation))}
            ,{ 125,new BrushData( 125,"Brush/Level1/Midi/Trigger_new125", typeof(Trigger_FreeTransformation))}
            ,{ 126,new BrushData( 126,"Brush/Level1/Midi/Trigger_new126", typeof(Trigger_FreeTransformation))}
            ,{ 127,new BrushData( 127,"Brush/Level1/Midi/Trigger_new127", typeof(Trigger_FreeTransformation))}
            ,{ 128,new BrushData( 128,"Brush/Level1/Midi/Trigger_new128", typeof(Trigger_FreeTransformation))}
            ,{ 129,new BrushData( 129,"Brush/Level1/Midi/Trigger_new129", typeof(Trigger_FreeTransformation))}
            ,{ 130,new BrushData( 130,"Brush/Level1/Midi/Trigger_new130", typeof(Trigger_FreeTransformation))}
            ,{ 131,new BrushData( 131,"Brush/Level1/TriggerBox/Trigger_FreeTransformation_die", typeof(Trigger_FreeTransformation))}
            ,{ 132,new BrushData( 132,"Brush/Level1/Midi/Trigger_new132", typeof(Trigger_FreeTransformation))}
            ,{ 133,new BrushData( 133,"Brush/Level1/TriggerBox/Trigger_FreeTransformation_diefloat", typeof(Trigger_FreeTransformation))}
            ,{ 134,new BrushData( 134,"Brush/Level1/TriggerBox/Trigger_FreeTransformation_dieturnright", typeof(Trigger_FreeTransformation))}
            ,{ 135,new BrushData( 135,"Brush/Level1/Midi/Trigger_new135", typeof(Trigger_FreeTransformation))}
            ,{ 136,new BrushData( 136,"Brush/Level1/TriggerBox/Trigger_FreeTransformation_dieturnleft", typeof(Trigger_FreeTransformation))}
            ,{ 137,new BrushData( 137,"Brush/Level1/Midi/Trigger_new137", typeof(Trigger_FreeTransformation))}
            ,{ 138,new BrushData( 138,"Brush/Level1/Midi/Trigger_new138", typeof(Trigger_FreeTransformation))}
            ,{ 139,new BrushData( 139,"Brush/Level1/Midi/Trigger_new139", typeof(Trigger_FreeTransformation))}
            ,{ 140,new BrushData( 140,"Brush/Level1/Midi/Trigger_new140", typeof(Trigger_FreeTransformation))}
            ,{ 141,new BrushData( 141,"Brush/Level1/Midi/Trigger_new141", typeof(Trigger_FreeTransformation))}
            ,{ 1001,new BrushData( 1001,"Brush/Level1/TriggerBox/Trigger_Scene2Anim", typeof(Trigger_Scene1Anim))}
            ,{ 201,new BrushData( 201,"Brush/Level1/TriggerBox/TriggerSaveCamera", typeof(TriggerMoveCamera))}

            ,{ 301,new BrushData( 301,"Brush/Level1/TriggerBox/TriggerRandomCurrency", typeof(TriggerRandomCurrency))}

            ,{ 1005,new BrushData( 1005,"Brush/Level1/TriggerBox/PathTrigger_Flylv2", typeof(TriggerFly))}

            ,{ 1100,new BrushData( 1100, "Brush/Level1/TriggerBox/PassTrigger", typeof(PassTrigger))}

            ,{ 1101,new BrushData( 1101, "Brush/Level1/TriggerBox/GuideTrigger", typeof(GuideTrigger))}
        };
        /// <summary>
        /// Midi brushes, which currently have a single BaseMidi entry.
        /// </summary>
        public static Dictionary<int, BrushData> m_midiBrushs = new Dictionary<int, BrushData>() {
            { 1,new BrushData( 1,"Brush/Level1/Midi/Midi_Base", typeof(BaseMidi))}
        };
        public static Dictionary<int, BrushData> GetBrushDatasByType(TileObjectType tileType) {
            // Starts as a fresh empty dictionary, so a type without a case in the switch yields an
            // empty table instead of null.
            Dictionary<int, BrushData> brushs = new Dictionary<int, BrushData>();
            switch (tileType) {
                case TileObjectType.Tile:
                    // The shared static instance is returned, so a caller that edits the returned
                    // dictionary changes the table for everyone.
                    brushs = m_tileBrushs;
                    break;
                case TileObjectType.Enemy:
                    brushs = m_enemyBrushs;
                    break;
                case TileObjectType.Midground:
                    brushs = m_midgroundBrushs;
                    break;
                case TileObjectType.Midi:
                    brushs = m_midiBrushs;
                    break;
                // Any other TileObjectType keeps the empty dictionary created above.
                default:
                    break;
            }

            return brushs;
        }
        /// <summary>
        /// Looks up an id within the table picked for tileType. For example, (Tile, 8) gives the
        /// Tile_NormalJump entry, while (Tile, 6) or a type with no table gives null.
        /// </summary>
        public static BrushData GetBrushDataByTypeAddBrushID(TileObjectType tileType, int id) {
            Dictionary<int, BrushData> brushs = GetBrushDatasByType(tileType);
            // ContainsKey guards the indexer, so a missing id returns null instead of throwing
            // KeyNotFoundException.
            if(brushs.ContainsKey(id)) {
                return brushs[id];
            }
            return null;
        }

    }
}
