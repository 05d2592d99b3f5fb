using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The pieces after the tutorial, played as a player plays them: a tap on each turn, jump and
    // level-up tile, and on level1's two plain turns.
    public class PiecesTests : SceneTest
    {
        // Plays from Start until done holds (or 120 s pass); false when the ball dies first.
        internal static bool Play(Func<bool> done)
        {
            RunTests.Start();
            bool guided = false;
            HashSet<Vector3> tapped = new HashSet<Vector3>();
            Vector3[] plainTurns = { new Vector3(20, -1, 34), new Vector3(24, -1, 34) };
            for (int i = 0; i < 120 * 60 && !done(); i++)
            {
                if (!guided && GameObject.Find("HandleSprite") != null)
                {
                    guided = true;
                    RunTests.Click("HandleSprite");
                }
                BaseTile tile = GameController.m_gameControl.HandleTile;
                Vector3 ball = Ball.theBall.transform.position;
                bool turnHere = tile != null && Array.IndexOf(plainTurns, tile.transform.position) >= 0 && Mathf.Abs(ball.x - tile.transform.position.x) + Mathf.Abs(ball.z - tile.transform.position.z) < 0.1f;
                if (tile != null && (tile is Tile_TurnDirection || tile is Tile_NormalJump || tile is Tile_JumpToPoint || tile is Tile_LevelUp || turnHere) && tapped.Add(tile.transform.position))
                {
                    Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                }
                PlayerLoop.Tick(1f / 60f);
                if (Ball.theBall.BallIsDeath())
                {
                    return false;
                }
            }
            return done();
        }

        // The guide, once done, stays done for the program's life (a static count); the next test
        // starts as a new program.
        public override void Dispose()
        {
            Ball.m_iGuideTimes = 0;
            base.Dispose();
        }

        [Fact]
        public void AFallingBlockDropsEachOfItsBlocksInTurn()
        {
            float rest = float.NaN;
            bool inTurn = false;
            Assert.True(Play(() =>
            {
                GameObject first = GameObject.Find("block1"), second = GameObject.Find("block2");
                if (first == null)
                {
                    return false;
                }
                if (float.IsNaN(rest))
                {
                    rest = second.transform.position.y;
                }
                inTurn |= first.transform.position.y < rest && second.transform.position.y == rest;
                return second.transform.position.y < rest - 1;
            }));
            Assert.True(inTurn);
        }

        // Training level1 cleared, then again after a restart: its pieces come again from the pool,
        // the falling blocks at rest and the door taking the key each time.
        [Fact]
        public void ALevelTakenAgainFromThePoolDropsItsBlocksAndUsesItsKeyAgain()
        {
            ModulePrefs.SetInt("isFirstLaunch", 1);
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(5f);
            foreach (string button in new[] { "btn_TrainingMode", "btn_Start", "btn_Start", "", "btnRestart_Win", "btn_Start", "" })
            {
                if (button != "")
                {
                    RunTests.Click(button);
                    PlayerLoop.Run(0.5f);
                    continue;
                }
                Near(new Vector3(0, 0, 1), GameObject.Find("block1").transform.localPosition);
                PlayerLoop.Run(1.45f);
                for (int i = 0; i < 13; i++)
                {
                    Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    PlayerLoop.Run(i < 11 ? 1f : 2f);
                }
                PlayerLoop.Run(4f);
                Assert.NotNull(GameObject.Find("btnRestart_Win"));
                Assert.False(GameData.HasKey(new Trigger_KeyData { iKeyId = 1 }));
            }
        }

        [Fact]
        public void TheGoldLevelPaysItsCoinsAndReturnsTheBallToThePath()
        {
            bool down = false;
            Assert.True(Play(() => (down |= Ball.theBall.CurrentState == BallState.GoldLevelDown) && Ball.theBall.CurrentState == BallState.Move));
            Assert.Null(RevertMap.goldlevelInfo);
            Assert.True(GameController.m_gameControl.m_iGoldNum >= 6, "gold " + GameController.m_gameControl.m_iGoldNum);
            Assert.Equal(-0.25f, Ball.theBall.transform.position.y, 1);
        }

        [Fact]
        public void TheLevelUpHopLandsOnTheNextStagesLevel()
        {
            bool hop = false;
            // The hop comes down on the rest of the old level; the ball runs on into the new one.
            // (level4 itself ends in a forced level-up, so the hop may start from a Level4 tile.)
            Assert.True(Play(() => (hop |= Ball.theBall.CurrentState == BallState.LevelUp) && Ball.theBall.CurrentState == BallState.Move && Ball.theBall.CurrentTile != null && Ball.theBall.CurrentTile.transform.parent.parent.name == "Level4"));
            Assert.Equal(2, RevertMap.m_iCurrentLevelUp);
            Assert.Equal(4, RevertMap.LoadLevelID);
            Assert.Equal(4.5f, GameController.ROLE_SPEED);
        }
    }
}
