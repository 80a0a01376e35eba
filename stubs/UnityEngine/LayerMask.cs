// Stand-in for Unity's LayerMask: the project's layer table (Unity's built-in layers and the game's ball layers 8..13).
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "BALL_COLOUR";
            names[9] = "BALL_BLUE";
            names[10] = "BALL_GREEN";
            names[11] = "BALL_PURPLE";
            names[12] = "BALL_RED";
            names[13] = "BALL_YELLOW";
        }

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(names, layerName);
        }
    }
}
