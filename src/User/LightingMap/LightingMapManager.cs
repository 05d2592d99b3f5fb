using System;
using UnityEngine;

namespace User.LightingMap
{
    /// <summary>
    /// The baked lighting of one placed piece, as the editor saved it.
    /// </summary>
    [Serializable]
    public class LightingMapSubstanceGroupData
    {
    }

    public static class LightingMapManager
    {
        /// <summary>
        /// Hands a spawned piece its baked lighting. The levels of this build carry no baked
        /// lighting, so there is nothing to put on the renderers.
        /// </summary>
        public static void SetSubstanceGroupDataByGameOject(GameObject go, LightingMapSubstanceGroupData data)
        {
        }
    }
}
