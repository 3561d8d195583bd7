// Stand-in for the Umeng analytics SDK: there is no analytics service here; an event is logged.
// Also Effect.Spine.SpineEffect, empty: the game names the Spine plug-in in a using directive only, so that it compiles.
namespace Umeng
{
	public static class GA
	{
		public static void FailLevel(string level)
		{
			UnityEngine.Debug.Log("Umeng GA.FailLevel " + level);
		}
	}
}

// Named in a using directive only (the Spine effect plug-in), so that it compiles; nothing of it is called.
namespace Effect.Spine
{
	internal static class SpineEffect
	{
	}
}
