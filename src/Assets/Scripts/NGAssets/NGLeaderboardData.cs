/*
 * Holds one leaderboard row. For a nonzero rank with a score string of at least three characters,
 * the constructor splits the score: the last character becomes CatId and the one before it a
 * single decimal digit. For example, "12345" gives UsedTime "123.4" and CatId "5".
 */
using UnityEngine;

public struct NGLeaderboardData
{
	public int Rank;
	public string Name;
	public string UsedTime;
	public string CatId;

	public NGLeaderboardData (int rank, string name, string score, string catid)
	{
		Rank = rank;
		Name = name;
		UsedTime = score;

		CatId = catid;

		if(Rank != 0 && score.Length >= 3)
		{
			UsedTime = score.Substring (0, score.Length - 2) +  "." + score.Substring (score.Length - 2, 1);
			CatId = score.Substring (score.Length - 1, 1);
		}
	}
}
