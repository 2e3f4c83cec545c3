// Stand-in for the engine's sign-in service (UnityEngine.Social, UnityEngine.SocialPlatforms): one local user, signed in as a device's game account would be; what a signed-in user reports is kept and answers success.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		public static readonly List<string> Reported = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Report($"progress {achievementID} {progress}", callback);

		public static void ReportScore(long score, string board, Action<bool> callback) => Report($"score {board} {score}", callback);

		static void Report(string what, Action<bool> callback)
		{
			if (localUser.authenticated)
				Reported.Add(what);
			callback(localUser.authenticated);
		}

		internal static void Reset()
		{
			localUser.authenticated = true;
			Reported.Clear();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated = true;
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>The scripts import this namespace and use nothing from it.</summary>
	public class GameCenterPlatform { }
}
