// Stand-in for UnityEngine.Rect (no Unity here): the members the game calls.
using System;

namespace UnityEngine
{
    // A rectangle by its corner (x, y) and its size.
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
