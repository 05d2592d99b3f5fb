// Stand-in for Unity's LayerMask: layer names from a fixed table (Unity's built-in layers and the game's).
namespace UnityEngine
{
    // Layers: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI, 8 TileMapGrid (the grid
    // nodes RevertMap makes; the number is this stand-in's choice). Layer 9, which the ball's landing
    // ray tests, has no name in the code and none here.
    public struct LayerMask
    {
        static readonly string[] s_names = BuildNames();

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
    }
}
