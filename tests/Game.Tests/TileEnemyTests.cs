using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // level4's pieces as the endless run meets them: in a level streamed onto the previous one's
    // connector, so that the level's places are not world places.
    public class TileEnemyTests : SceneTest
    {
        // Starts a run, streams level4 onto level1's connector (stage 2 plays level4 first), its
        // origin at (24,0,52), and puts the ball on level4's (3,34), facing on along its path.
        internal static void StartOnLevel4()
        {
            RunTests.Start();
            RevertMap.m_iCurrentLevelUp = 2;
            RevertMap.m_iLevelIndex = 0;
            RevertMap.LoadGridLevel(false);
            PlayerLoop.Run(0.5f);
            Ball.theBall.transform.position = new Vector3(27, -0.25f, 86);
        }

        [Fact]
        public void AStreamedLevelsByDistancePiecesComeIntoTheirPlacesAndTheChomperPlays()
        {
            StartOnLevel4();
            Vector3 tile = new Vector3(27, -1, 90), enemy = new Vector3(27, -0.25f, 122);
            Tile_NormalJump tapped = null;
            for (int i = 0; i < 15 * 60 && Ball.theBall.transform.position.z < 123 && !Ball.theBall.BallIsDeath(); i++)
            {
                Tile_NormalJump jump = GameController.m_gameControl.HandleTile as Tile_NormalJump;
                if (jump != null && jump != tapped)
                {
                    tapped = jump;
                    Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                }
                PlayerLoop.Tick(1f / 60f);
            }
            Assert.False(Ball.theBall.BallIsDeath(), "died at " + Ball.theBall.transform.position);
            Near(tile, Object.FindObjectsOfType<Tile_MoveAllDirByDistance>().Single().transform.position);
            Near(enemy, Object.FindObjectsOfType<Enemy_MoveAllDirByDistance>().Single().transform.position);
            Assert.Equal("chomp", Object.FindObjectsOfType<Enemy_Anim>().Single().GetComponentInChildren<Animator>().currentState);
        }

        // Nobody taps: the ball raises the trigger's block and dies on the first enemy, the rock
        // still up; the level built again takes the rock and the trigger from the pool.
        [Fact]
        public void PiecesTakenAgainFromThePoolStartFromTheirPlaces()
        {
            StartOnLevel4();
            PlayerLoop.Run(6f);
            Assert.Equal(BallState.CrashDie, Ball.theBall.CurrentState);
            RevertMap.DeleteMap();
            RevertMap.m_iLevelIndex = 0;
            RevertMap.LoadGridLevel(true);
            PlayerLoop.Tick(1f / 60f);
            Transform level = GameObject.Find("Level4").transform;
            Near(new Vector3(0, 6, 0), level.GetComponentInChildren<Enemy_DropRock>(true).transform.Find("model").localPosition);
            Near(new Vector3(1.5f, -3, 0), level.GetComponentInChildren<Trigger_MoveAllDirByTrigger>(true).transform.Find("model").localPosition);
        }

        // A moving jump tile saved after its load loads again with its ends and its move in place.
        [Fact]
        public void AJumpTileSavedAfterItsLoadLoadsTheSame()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            Tile_JumpToPoint tile = Object.Instantiate(Resources.Load<GameObject>("Brush/Level1/Tile/Tile_JumpToPoint")).GetComponent<Tile_JumpToPoint>();
            tile.transform.position = new Vector3(0, -1, 12);
            tile.Read("{\"endPos\":{\"x\":0,\"y\":-1,\"z\":16},\"intermediatePos\":{\"x\":0,\"y\":1,\"z\":14},\"modelPos\":{\"x\":0,\"y\":-1,\"z\":12},\"isMove\":true,\"from\":{\"x\":0,\"y\":-3,\"z\":0},\"to\":{\"x\":0,\"y\":0,\"z\":0},\"duration\":0.3}");
            Vector3 end = tile.m_endTrans.position, middle = tile.m_intermediateTrans.position, from = tile.GetComponent<TweenPosition>().from;
            tile.Read(tile.Write());
            Near(end, tile.m_endTrans.position);
            Near(middle, tile.m_intermediateTrans.position);
            Near(from, tile.GetComponent<TweenPosition>().from);
        }
    }
}
