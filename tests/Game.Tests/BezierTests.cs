using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BezierTests
    {
        [Fact]
        public void PathRunsThroughEveryWaypointWithSmoothSamplesPerSection()
        {
            Vector3[] way = { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
            Vector3[] path = Bezier.GetPathByPositions(way, 20);
            Assert.Equal(61, path.Length);
            Assert.Equal(way[0], path[0]);
            Assert.Equal(way[1], path[30]);
            Assert.Equal(way[2], path[60]);
            // Between waypoints the curve bends outward of the corner, not along the straight chord.
            Assert.True(path[45].z > 10f);
        }
    }
}
