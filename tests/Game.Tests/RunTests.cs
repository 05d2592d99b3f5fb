using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // An endless run as a player plays it: Play, Start, the guide's first pause, death, revive or not.
    public class RunTests : SceneTest
    {
        static Ball TheBall { get { return Ball.theBall; } }

        // As the host clicks: press, release, click.
        internal static void Click(string name)
        {
            GameObject go = GameObject.Find(name);
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Start(int diamonds = 0)
        {
            new GameObject("GameLauncher").AddComponent<GameLauncher>();
            PlayerLoop.Run(3f);
            ViewTools.DoConsumption(diamonds, CurrencyType.diamond);
            Click("PlayStart");
            PlayerLoop.Run(2f);
            Click("btn_Start");
            PlayerLoop.Run(0.6f);
        }

        // The guide pauses the ball on level1's first turn tile; its hand turns it; nobody taps at
        // the second turn (4,14), so the ball runs off the path and falls into the death zone.
        static void DieAtTheSecondTurn()
        {
            PlayerLoop.Run(2.5f);
            Click("HandleSprite");
            PlayerLoop.Run(4f);
        }

        static string Number(string parent)
        {
            return string.Concat(GameObject.Find(parent).transform.Cast<Transform>().Select(t => t.name));
        }

        [Fact]
        public void ARunScoresEachTilePassedAndDiesOffThePath()
        {
            Start();
            PlayerLoop.Run(1f);
            Assert.Equal(5, TheBall.m_iMeterValue);
            Assert.Equal("5", Number("Score"));
            DieAtTheSecondTurn();
            Assert.Equal(BallState.DropDie, TheBall.CurrentState);
            Assert.Equal("11", Number("Score"));
        }

        [Fact]
        public void PauseStopsTheRunAndContinueResumesItAfterACountOfThree()
        {
            Start();
            Click("PauseBK");
            float z = TheBall.transform.position.z;
            PlayerLoop.Run(1f);
            Assert.Equal(z, TheBall.transform.position.z);
            Click("Continue");
            PlayerLoop.Run(2.5f);
            Assert.Equal(z, TheBall.transform.position.z);
            PlayerLoop.Run(1f);
            Assert.True(TheBall.transform.position.z > z);
        }

        [Fact]
        public void ReviveForDiamondsChargesThemAndPutsTheBallBackAtTheStart()
        {
            Start(10);
            DieAtTheSecondTurn();
            Click("CostBtn");
            PlayerLoop.Run(1.5f);
            // 10, plus the diamond picked up on the way, less the price of a first revive.
            Assert.Equal(6, DataModuleManager.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule).Diamond);
            Near(GameController.ROLE_POS, TheBall.transform.position);
            Assert.Equal(11, TheBall.m_iMeterValue);
            PlayerLoop.Run(4f);
            Assert.True(TheBall.transform.position.z > GameController.ROLE_POS.z);
        }

        [Fact]
        public void ADeclinedReviveShowsTheDeathScreenWithTheMeterAndKeepsTheBestForTheMenu()
        {
            ModulePrefs.SetMeterValue(9);
            Start();
            DieAtTheSecondTurn();
            Click("CloseBtn");
            PlayerLoop.Run(3f);
            Assert.Equal("11", GameObject.Find("LevelProgress").GetComponent<UILabel>().text);
            Assert.Equal("BEST  11", GameObject.Find("lblBestScore").GetComponent<UILabel>().text);
            Assert.Equal(11, ModulePrefs.GetMeterValue());
            // Home: the main menu shows the best from the first session on.
            Click("btnHome");
            PlayerLoop.Run(3f);
            Assert.Equal("BEST 11", GameObject.Find("lblBestScore").GetComponent<UILabel>().text);
        }

        // Level4 streamed onto level1's connector (origin (24,0,52)): a tap at its jump-to-point
        // tile (64) lands the ball at 68; it then runs on over 69..71 without being made to land
        // (and to start its run animation) again at each tile.
        [Fact]
        public void AfterAJumpToPointTheBallRunsOnOverTheTilesWithoutLandingAgain()
        {
            TileEnemyTests.StartOnLevel4();
            TheBall.transform.position = new Vector3(24, -0.25f, 62);
            for (int i = 0; i < 120 && !(GameController.m_gameControl.HandleTile is Tile_JumpToPoint); i++)
            {
                PlayerLoop.Tick(1f / 60f);
            }
            Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
            for (int i = 0; i < 300 && TheBall.transform.position.z < 68.5f; i++)
            {
                PlayerLoop.Tick(1f / 60f);
            }
            Assert.Equal(BallState.Move, TheBall.CurrentState);
            int runs = 0;
            System.Action<object> count = o => { if ((string)o == "run") runs++; };
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.ChangeAnimation, count);
            PlayerLoop.Run(0.7f);
            Assert.InRange(TheBall.transform.position.z, 71f, 72f);
            Assert.Equal(0, runs);
        }
    }
}
