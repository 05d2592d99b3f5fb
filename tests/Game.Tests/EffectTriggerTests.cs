using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Level3's effect triggers, met in an endless run where level3 is streamed in after level1.
    public class EffectTriggerTests : SceneTest
    {
        static void Click(string name)
        {
            GameObject go = GameObject.Find(name);
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        public override void Dispose()
        {
            Ball.m_iGuideTimes = 0;
            base.Dispose();
        }

        // A streamed level's pieces start once it is active (the scene animation finds its
        // Animator, the pickup's step its shader, which the shader trigger then recolours); the sky
        // trigger changes the sky; the first pickup pays a partner.
        [Fact]
        public void AStreamedLevelsEffectTriggersActWhenMet()
        {
            RenderSettings.skybox = null;
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            Click("PlayStart");
            PlayerLoop.Run(2f);
            Click("btn_Start");
            bool guided = false;
            HashSet<Vector3> tapped = new HashSet<Vector3>();
            Vector3[] plainTurns = { new Vector3(20, -1, 34), new Vector3(24, -1, 34) };
            // Until the ball is on level3's level-up tile, past all its effect triggers.
            for (int i = 0; i < 60 * 60 && !(Ball.theBall.CurrentTile is Tile_LevelUp && Ball.theBall.CurrentTile.transform.parent.parent.name == "Level3"); i++)
            {
                if (!guided && GameObject.Find("HandleSprite") != null)
                {
                    guided = true;
                    Click("HandleSprite");
                }
                if (RevertMap.m_iCurrentLevelUp == 1 && GameObject.Find("Level1") != null)
                {
                    // Level1's load trigger streams in stage 3's first level, level3.
                    RevertMap.m_iCurrentLevelUp = 3;
                    RevertMap.m_iLevelIndex = 0;
                }
                BaseTile tile = GameController.m_gameControl.HandleTile;
                Vector3 ball = Ball.theBall.transform.position;
                bool turnHere = tile != null && Array.IndexOf(plainTurns, tile.transform.position) >= 0 && Mathf.Abs(ball.x - tile.transform.position.x) + Mathf.Abs(ball.z - tile.transform.position.z) < 0.1f;
                if (tile != null && (tile is Tile_TurnDirection || tile is Tile_NormalJump || turnHere) && tapped.Add(tile.transform.position))
                {
                    Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                }
                PlayerLoop.Tick(1f / 60f);
                Assert.False(Ball.theBall.BallIsDeath());
            }
            GameObject level3 = GameObject.Find("Level3");
            Assert.Equal("play", level3.GetComponentInChildren<Trigger_Scene1Anim>(true).GetComponentInChildren<Animator>(true).currentState);
            Assert.Equal("theme2_tile1", level3.GetComponentInChildren<TriggerRandomCurrency>(true).GetComponentInChildren<Renderer>(true).sharedMaterial.name);
            Assert.Equal("sky2", RenderSettings.skybox.name);
            Assert.Equal(1, GameData.Partner);
        }
    }
}
