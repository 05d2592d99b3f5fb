// Stand-in for Unity's LayerMask: layer names from a fixed table (Unity's built-in layers and the game's).
using System;

namespace UnityEngine
{
    // Layers: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI, 8 TileMapGrid (the grid
    // nodes RevertMap makes; the number is this stand-in's choice). Layer 9, which the ball's landing
    // ray tests, has no name in the code and none here.
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] s_names = BuildNames();

        [SerializeField]
        int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            LayerMask m = new LayerMask();
            m.m_Mask = mask;
            return m;
        }

        static string[] BuildNames()
        {
            string[] names = new string[32];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "";
            }
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "TileMapGrid";
            return names;
        }

        // -1 for a name not in the table.
        public static int NameToLayer(string layerName)
        {
            if (!string.IsNullOrEmpty(layerName))
            {
                for (int i = 0; i < s_names.Length; i++)
                {
                    if (s_names[i] == layerName)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        // "" for a layer without a name.
        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_names.Length ? s_names[layer] : "";
        }

        // Unknown names add nothing.
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null)
            {
                throw new ArgumentNullException("layerNames");
            }
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
