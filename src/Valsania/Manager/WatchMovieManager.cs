/*
 * Counts watched movies in a static field mirrored to PlayerPrefs under watch_movie_count. OnInit
 * loads the saved count, or seeds the key with the current value when none exists.
 * AddWatchMovieCount increments the count and saves it.
 */
using UnityEngine;

namespace Valsania.Manager
{
	public class WatchMovieManager
	{
		public static int watchMovieCount=0;
		public WatchMovieManager ()
		{
		}

		public void OnInit()
		{
			InitKillEnemyCount ();
		}

		public static void AddWatchMovieCount()
		{
			watchMovieCount++;
			string key = "watch_movie_count";
			PlayerPrefs.SetInt (key, watchMovieCount);
		}

		private void InitKillEnemyCount()
		{
			string key = "watch_movie_count";
			if (!PlayerPrefs.HasKey (key)) {
				PlayerPrefs.SetInt (key, watchMovieCount);
			}
			else
			{
				watchMovieCount = PlayerPrefs.GetInt (key);
			}
		}
	}
}
