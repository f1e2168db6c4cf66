// Stand-in of the iOS Game Center leaderboard service: keeps the last score reported per board, logs what was asked and shows the boards it holds. Signs nobody in.
using System.Collections.Generic;
using UnityEngine;

public class IOSGameCenterManager
{
	static IOSGameCenterManager instance;

	// Last score reported per leaderboard id.
	public Dictionary<string, int> scores = new Dictionary<string, int>();

	public static IOSGameCenterManager GetInstance()
	{
		if (instance == null) instance = new IOSGameCenterManager();
		return instance;
	}

	public void ReportScore(string leaderboardId, int score)
	{
		scores[leaderboardId] = score;
		Debug.Log("GameCenter: ReportScore " + leaderboardId + " = " + score);
	}

	public void ShowLeaderboard()
	{
		Debug.Log("GameCenter: ShowLeaderboard");
		foreach (KeyValuePair<string, int> board in scores) Debug.Log("GameCenter: leaderboard " + board.Key + ": " + board.Value);
	}
}
