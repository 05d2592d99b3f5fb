using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The long-press path of training level 2, played from the boot by clicks.
    public class PathTriggerTests : SceneTest
    {
        static void Tick(int frames, System.Func<bool> until)
        {
            for (int i = 0; i < frames && !until(); i++)
            {
                PlayerLoop.Tick(1f / 60f);
            }
        }

        // Held from the straight turn tile, the press carries the ball up over the gap; let go in
        // the air, the ball falls and dies.
        [Fact]
        public void ALongPressCarriesTheBallWhileHeldAndDropsItWhenLetGoInTheAir()
        {
            ModulePrefs.SetBool(CommonDefine.GetPrefs_trainingData(2, CommonDefine.Prefs_isUnlock), true);
            ModulePrefs.SetInt("isFirstLaunch", 1);
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(5f);
            foreach (string name in new[] { "btn_TrainingMode", "Skin_ItemModule_2", "btn_Start", "btn_Start" })
            {
                GameObject.Find(name).SendMessage("OnClick");
                PlayerLoop.Run(0.5f);
            }
            Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Tick(120, () => GameController.m_gameControl.HandleTile is Tile_JumpToPoint);
            Input.QueueTap(centre);
            Tick(900, () => GameController.m_gameControl.HandleTile is Tile_TurnDirection);
            Input.QueuePress(centre);
            Transform ball = Ball.theBall.transform;
            Tick(300, () => ball.position.z > 58f);
            Assert.Equal(BallState.Collect, Ball.theBall.CurrentState);
            Assert.True(ball.position.y > 0.25f, "carried up: " + ball.position);
            Input.QueueRelease();
            PlayerLoop.Run(2f);
            Assert.Equal(BallState.DropDie, Ball.theBall.CurrentState);
        }
    }
}
