/*
 * TweensPosPlay on a transform plays every TweenPosition on it. The finish callback goes only to
 * the first tween, and each new call replaces the earlier callback, so one call is made when the
 * group ends.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ExtendToolsTests : SceneTest
    {
        [Fact]
        public void GroupTweenPlaysEveryTweenAndCallsBackOnceThroughTheFirstOnly()
        {
            GameObject go = new GameObject("panel");
            TweenPosition[] tweens = { go.AddComponent<TweenPosition>(), go.AddComponent<TweenPosition>() };
            foreach (TweenPosition t in tweens)
            {
                t.enabled = false;
                t.duration = 0.5f;
                t.to = new Vector3(0, 10, 0);
            }
            int earlier = 0, calls = 0;
            go.transform.TweensPosPlay(true, new EventDelegate(() => earlier++));
            // This second call replaces the first callback, so "earlier" never runs and "calls"
            // runs once after both 0.5 second tweens end.
            go.transform.TweensPosPlay(true, new EventDelegate(() => calls++));
            PlayerLoop.Run(1f);
            Assert.Equal(0, earlier);
            Assert.Equal(1, calls);
            Assert.Single(tweens[0].onFinished);
            Assert.Empty(tweens[1].onFinished);
            Near(new Vector3(0, 10, 0), go.transform.localPosition);
        }
    }
}
