// Stand-in for Unity's GameCenterPlatform: only here so the game's `using UnityEngine.SocialPlatforms.GameCenter` compiles.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
