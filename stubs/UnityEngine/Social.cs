// Stand-in of the platform's sign-in and leaderboards (Social, Game Center): the local user signs
// in when asked, and scores and achievement progress are kept in memory and read back from there.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using Range = UnityEngine.SocialPlatforms.Range;

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }

	public enum UserScope { Global, FriendsOnly }

	public struct Range
	{
		public int from, count;

		public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; }
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		Range range { get; set; }
		TimeScope timeScope { get; set; }
		UserScope userScope { get; set; }
		IScore[] scores { get; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>
		/// Empty here; Unity uses this on iOS to turn the banner for completed achievements on or
		/// off.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Profile : ILocalUser
		{
			public string userName { get; set; }
			public string id { get; set; }
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		class Score : IScore
		{
			public string leaderboardID { get; set; }
			public string userID { get; set; }
			public long value { get; set; }
			public string formattedValue { get { return value.ToString(); } }
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public Range range { get; set; }
			public TimeScope timeScope { get; set; }
			public UserScope userScope { get; set; }
			public IScore[] scores { get; private set; } = new IScore[0];
			public IScore localUserScore { get; private set; }

			public void LoadScores(Action<bool> callback)
			{
				IEnumerable<Score> kept = reported.Where(s => s.leaderboardID == id).OrderByDescending(s => s.value);
				localUserScore = kept.FirstOrDefault(s => s.userID == user.id) ?? new Score { leaderboardID = id, userID = user.id };
				if (range.count > 0) kept = kept.Skip(Math.Max(0, range.from - 1)).Take(range.count);
				scores = kept.ToArray();
				callback(true);
			}
		}

		static Profile user;
		static readonly List<Score> reported = new List<Score>();
		static readonly List<Achievement> achievements = new List<Achievement>();

		internal static void Reset()
		{
			user = new Profile { id = "local", userName = "Player" };
			reported.Clear();
			achievements.Clear();
		}

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reported.Add(new Score { leaderboardID = board, userID = user.id, value = score });
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements.RemoveAll(a => a.id == achievementID);
			achievements.Add(new Achievement { id = achievementID, percentCompleted = progress });
			callback(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.ToArray()); }

		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback(userIDs.Select(i => (IUserProfile)new Profile { id = i, userName = i == user.id ? user.userName : i }).ToArray());
		}

		/// <summary>
		/// Only logs, where Unity opens the platform's leaderboard view.
		/// </summary>
		public static void ShowLeaderboardUI() { Debug.Log("ShowLeaderboardUI"); }
	}
}
