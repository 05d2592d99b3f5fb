using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // level4's pieces as the endless run meets them: in a level streamed onto the previous one's
    // connector, so that the level's places are not world places.
    public class TileEnemyTests : SceneTest
    {
        static void Click(string name)
        {
            GameObject go = GameObject.Find(name);
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        [Fact]
        public void AStreamedLevelsByDistancePiecesComeIntoTheirPlacesAndTheChomperPlays()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            Click("PlayStart");
            PlayerLoop.Run(2f);
            Click("btn_Start");
            PlayerLoop.Run(0.6f);
            // Stage 2 plays level4 first: it is built on level1's connector, its origin at (24,0,52).
            RevertMap.m_iCurrentLevelUp = 2;
            RevertMap.m_iLevelIndex = 0;
            RevertMap.LoadGridLevel(false);
            PlayerLoop.Run(0.5f);
            // The ball goes on from level4's (3,34), facing on along its path.
            Ball.theBall.transform.position = new Vector3(27, -0.25f, 86);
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
    }
}
