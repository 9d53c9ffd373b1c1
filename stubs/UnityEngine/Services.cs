// Stand-in for Unity: not the engine, only what the game's scripts call of it. PlayerPrefs kept in a
// text file, Random from a generator that a setting can seed, and Social, which hands on to the
// platform that is active.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// Kept as key=value lines in the file that UNITY_PLAYERPREFS names (playerprefs.txt in the working
	/// folder when it is unset), so that progress lasts from one run to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		static string loadedFile;
		static SortedDictionary<string, int> values;

		public static string file => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.txt";

		static SortedDictionary<string, int> prefs()
		{
			if (loadedFile != file) {
				loadedFile = file;
				values = new SortedDictionary<string, int>(StringComparer.Ordinal);
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file)) {
						int at = line.LastIndexOf('=');
						values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
					}
			}
			return values;
		}

		static void save()
		{
			File.WriteAllLines(loadedFile, values.Select(v => v.Key + "=" + v.Value));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return prefs().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs()[key] = value;
			save();
		}

		public static void DeleteAll()
		{
			prefs().Clear();
			save();
		}
	}

	/// <summary>Seeded by UNITY_RANDOM_SEED where it is set.</summary>
	public static class Random
	{
		static System.Random generator;

		static System.Random random => generator ??= Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED") is string seed ? new System.Random(int.Parse(seed)) : new System.Random();

		/// <summary>max is excluded; min when both are equal; the two are swapped when min is greater.</summary>
		public static int Range(int min, int max)
		{
			if (min > max)
				(min, max) = (max, min);
			return min == max ? min : random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Social
	{
		/// <summary>Until a platform is activated, nobody is signed in and every callback gets false.</summary>
		public static ISocialPlatform Active { get; set; } = new NobodySignedIn();

		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		class NobodySignedIn : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser => this;

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				callback(false);
			}

			public void ShowAchievementsUI()
			{
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
