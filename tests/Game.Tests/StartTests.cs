using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : SceneTest
    {
        [Fact]
        public void StartCoroutineWithDelayRunsTheActionOnlyOnceTheDelayHasPassed()
        {
            var logic = Add<GameLogic>();
            StandInPlayer.Tick(0.1f);
            Assert.Same(logic, GameLogic.Instance);
            int runs = 0;

            GameLogic.Instance.StartCoroutineWithDelay(() => runs++, 1f);
            StandInPlayer.Advance(0.9f);
            Assert.Equal(0, runs);
            StandInPlayer.Advance(0.2f);
            Assert.Equal(1, runs);
            StandInPlayer.Advance(2f);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void OrientationCheckPutsThePortraitBackOnItsLaterPasses()
        {
            Add<GameLogic>();
            StandInPlayer.Tick(0.1f);
            GameLogic.MultiPassScreenOrientationCheck();
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

            Screen.orientation = ScreenOrientation.LandscapeLeft;
            StandInPlayer.Advance(0.6f);
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        }

        [Fact]
        public void QuittingSavesThePlayerPrefs()
        {
            Add<GameLogic>();
            StandInPlayer.Tick(0.1f);
            PlayerPrefs.SetInt("picks", 12);

            Application.Quit();
            PlayerPrefs.Reload();

            Assert.Equal(12, PlayerPrefs.GetInt("picks"));
        }
    }
}
