/*
 * Fills the player's own summary row with the name, the rank shown as "No." followed by the
 * number, and the score. The location widgets are left unchanged.
 */
using UnityEngine;

public class MyLeaderboard : MonoBehaviour {

	public UILabel _LabelIndex;
	public UILabel _LabelName;
	public UILabel _LabelScore;
	public UILabel _LabelLoc;
	public UISprite _SpriteLoc;
	
	private static string _NormalBG = "Num";
	private static string _MyBG = "NumMy";

	public void updateLine(LeaderboardPanel.PlayerData mydata)
	{
		_LabelName.text = mydata.name;
		_LabelIndex.text = "No."+mydata.rank;
		_LabelScore.text = string.Empty+mydata.score;
	}
}
