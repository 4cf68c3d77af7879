// Stand-ins for two Unity engine namespaces that the game's scripts name only in using lines: one
// empty type each, named as in the engine.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
	}
}
