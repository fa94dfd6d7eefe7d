// Stand-in for the Unity engine's social platforms. src/GameSetting.cs imports
// UnityEngine.SocialPlatforms and UnityEngine.SocialPlatforms.GameCenter but uses nothing from them;
// a namespace only exists across assemblies if it declares a type, so each gets one small type.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : ISocialPlatform
    {
    }
}
