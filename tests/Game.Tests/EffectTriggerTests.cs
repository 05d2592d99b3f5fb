using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Level3's effect triggers, met in an endless run where level3 is streamed in after level1.
    public class EffectTriggerTests : SceneTest
    {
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
            // Level1's load trigger streams in stage 3's first level, level3; the run goes on to its
            // level-up tile, past all its effect triggers.
            Assert.True(PiecesTests.Play(() =>
            {
                if (RevertMap.m_iCurrentLevelUp == 1 && GameObject.Find("Level1") != null)
                {
                    RevertMap.m_iCurrentLevelUp = 3;
                    RevertMap.m_iLevelIndex = 0;
                }
                return Ball.theBall.CurrentTile is Tile_LevelUp && Ball.theBall.CurrentTile.transform.parent.parent.name == "Level3";
            }));
            GameObject level3 = GameObject.Find("Level3");
            Assert.Equal("play", level3.GetComponentInChildren<Trigger_Scene1Anim>(true).GetComponentInChildren<Animator>(true).currentState);
            Assert.Equal("theme2_tile1", level3.GetComponentInChildren<TriggerRandomCurrency>(true).GetComponentInChildren<Renderer>(true).sharedMaterial.name);
            Assert.Equal("sky2", RenderSettings.skybox.name);
            Assert.Equal(1, GameData.Partner);
        }

        // Of two danger tips, only the one whose start the ball enters shows its tip.
        [Fact]
        public void ADangerTipShowsOnlyItsOwnTip()
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            DangerTipTrigger[] tips = new DangerTipTrigger[2];
            for (int i = 0; i < 2; i++)
            {
                tips[i] = Object.Instantiate(Resources.Load<GameObject>("Brush/Level1/TriggerBox/DangerTipTrigger")).GetComponent<DangerTipTrigger>();
                tips[i].Read("{\"beginPos\":{\"x\":0,\"y\":0,\"z\":" + (10 * i) + "},\"endPos\":{\"x\":0,\"y\":0,\"z\":" + (10 * i + 3) + "}}");
                tips[i].Initialize();
            }
            tips[0].TriggerEnter(tips[0].transform.Find("Startcollider").GetComponent<Collider>());
            Assert.True(tips[0].transform.Find("Trigger").gameObject.activeSelf);
            Assert.False(tips[1].transform.Find("Trigger").gameObject.activeSelf);
        }
    }
}
