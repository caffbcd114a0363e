/*
 * Plain data for one ranked player, as shown in a leaderboard row.
 */
using UnityEngine;

public class RankUser {

	public string city;
	public string country;
	public string name;
	public string province;
	public int rank;
	public int score;
}
