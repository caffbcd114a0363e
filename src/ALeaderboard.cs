/*
 * Fills one leaderboard row widget from a RankUser. Name, score and rank go into labels, and a
 * location marker chosen by the ranking scope goes into either a flag sprite or a text label.
 * updateLine also tints the background to mark the player's own row, while updateSelfLine fills
 * the row the same way but leaves the background alone.
 */
using UnityEngine;

public class ALeaderboard : MonoBehaviour {

	public UISprite _SpriteBG;
	public UILabel _LabelIndex;
	public UILabel _LabelName;
	public UILabel _LabelScore;
	public UILabel _LabelLoc;
	public UISprite _SpriteLoc;
	public UISprite _SpriteIndex;

	void Start()
	{

	}

	public void setDragScrollViewEnable(bool enable)
	{

	}

	/// <summary>
	/// Activates the row first, so a row hidden earlier becomes visible again. Both location
	/// widgets are switched off before the switch so that only the one matching rankType can end up
	/// shown; for example, a Country-scope fill never keeps a flag left over from an earlier Global
	/// fill.
	/// </summary>
	public void updateLine(RankUser user, PopUpRankList.RankType rankType, bool self = false)
	{
		gameObject.SetActive (true);
		_LabelName.text = user.name;
		_LabelScore.text = string.Empty + user.score;
		_LabelIndex.text = string.Empty+ user.rank;
		
		_SpriteLoc.enabled = false;
		_LabelLoc.enabled = false;

		if(self)
		_SpriteBG.color = Color.gray;
		else
			_SpriteBG.color = Color.white;
			
		switch(rankType)
		{
		case PopUpRankList.RankType.Global:
			// The literal text "NULL" is treated like a missing value. A flag is shown only when
			// the country is exactly two characters long, and that text is used directly as the
			// sprite name.
			if(!string.IsNullOrEmpty(user.country)  && !user.country.Equals("NULL"))
			{
				if (user.country.Length != 2)
				{
						_SpriteLoc.enabled = false;	
				}
				else
				{
					_SpriteLoc.enabled = true;
					_SpriteLoc.spriteName = user.country;
				}
			}
			else
				_SpriteLoc.enabled = false;	
			break;
		case PopUpRankList.RankType.Country:
			if(!string.IsNullOrEmpty(user.province) && !user.province.Equals("NULL"))
			{
				_LabelLoc.enabled = true;	
				_LabelLoc.text = user.province;
			}
			else
				_LabelLoc.enabled = false;
			break;
		// Every rank type other than Global and Country falls through to here and shows the city.
		default:
			if(!string.IsNullOrEmpty(user.city) && !user.city.Equals("NULL"))
			{
				_LabelLoc.enabled = true;	
				_LabelLoc.text = user.city;
			}
			else
				_LabelLoc.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Same filling as updateLine, except that the background colour is never changed here.
	/// </summary>
	public void updateSelfLine(RankUser user, PopUpRankList.RankType rankType)
	{
		Debug.Log("user.= "+user.city);
		gameObject.SetActive (true);
		_LabelName.text = user.name;
		_LabelScore.text = string.Empty + user.score;
		_LabelIndex.text = string.Empty+ user.rank;
		
		_SpriteLoc.enabled = false;
		_LabelLoc.enabled = false;

		_LabelName.text = user.name;
		switch(rankType)
		{
		case PopUpRankList.RankType.Global:
			if(!string.IsNullOrEmpty(user.country)  && !user.country.Equals("NULL"))
			{
				if (user.country.Length != 2)
				{
					_SpriteLoc.enabled = false;	
				}
				else
				{
					_SpriteLoc.enabled = true;
					_SpriteLoc.spriteName = user.country;
				}
			}
			else
				_SpriteLoc.enabled = false;	
			break;
		case PopUpRankList.RankType.Country:
			if(!string.IsNullOrEmpty(user.province) && !user.province.Equals("NULL"))
			{
				_LabelLoc.enabled = true;	
				_LabelLoc.text = user.province;
			}
			else
				_LabelLoc.enabled = false;
			break;
		default:
			if(!string.IsNullOrEmpty(user.city) && !user.city.Equals("NULL"))
			{
				_LabelLoc.enabled = true;	
				_LabelLoc.text = user.city;
			}
			else
				_LabelLoc.enabled = false;
			break;
		}
	}
}
