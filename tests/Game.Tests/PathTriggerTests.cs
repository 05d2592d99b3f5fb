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

        static GameObject Spawn(string brush)
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            return Object.Instantiate(Resources.Load<GameObject>("Brush/Level1/TriggerBox/" + brush));
        }

        static int Count(string name)
        {
            return System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == name).Length;
        }

        // Held from its start, the swing carries the ball on the arc under its ring (radius 5,
        // above the middle of the 4-unit chord) to its end. Started again, it keeps one ring.
        [Fact]
        public void ASwingHeldFromItsStartCarriesTheBallUnderItsRingToItsEnd()
        {
            TriggerMoveRadian swing = Spawn("PathTrigger_MoveCurve").GetComponent<TriggerMoveRadian>();
            swing.Initialize();
            swing.transform.position = new Vector3(0, -0.25f, 100);
            swing.Initialize();
            PlayerLoop.Tick(1f / 60f);
            Assert.Equal(1, Count("startPos(Clone)"));
            Transform ball = Ball.theBall.transform;
            ball.position = swing.startPos.position;
            Vector3 ring = new Vector3(0, -0.25f + Mathf.Sqrt(21f), 102);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.LongPress, true);
            for (int i = 0; i < 600 && Vector3.Distance(ball.position, swing.EndPos.position) >= 0.1f; i++)
            {
                swing.UpdateElement();
                Assert.Equal(5f, Vector3.Distance(ball.position, ring), 2);
            }
            Assert.True(Vector3.Distance(ball.position, swing.EndPos.position) < 0.1f, "at " + ball.position);
        }

        // Each time the glowworm trigger is shown again it makes a new glowworm; the old one goes.
        [Fact]
        public void AGlowwormTriggerShownAgainKeepsOneGlowworm()
        {
            GameObject trigger = Spawn("PathTrigger_GlowWorm");
            for (int i = 0; i < 3; i++)
            {
                trigger.SetActive(false);
                trigger.SetActive(true);
            }
            PlayerLoop.Tick(1f / 60f);
            Assert.Equal(1, Count("glowworm(Clone)"));
        }
    }
}
