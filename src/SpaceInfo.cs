/*
 * Detail panel for the level centred in SpaceLayer. updateValue switches between three views:
 * locked, with unlock score and price; unlocked, with best score and rank; or closed, for indices
 * at or beyond GameConfig.LEVEL_ThisVersion. It calls hideNext or showNext on the common layer to
 * match the view. OnBuy is wired to the buy button in Awake; it spends gold equal to the current
 * level's price, unlocks the level in GameSave and redraws the panel. updateValue also writes its
 * index into GameConfig.nLevel, so the most recent call decides which level is selected.
 */
using UnityEngine;
using JSONEx;

public class SpaceInfo : MonoBehaviour
{
	private const string NAME = "Name";
	private const string NAME_UNLOCK = "UnLockName";
	
	public GameObject m_GameObjectLock;
	public GameObject m_GameObjectUnLock;
	public GameObject m_GameObjectClose;
	
	public UIButton m_ButtonBuy;
	
	public UILabel m_LabelPrice;
	
	public UISprite m_SpriteName;
	
	public UISprite m_SpriteUnLockName;
	public UILabel m_LabelUnLockScore;
	
	public UILabel m_LabelScore;
	
	public GameObject m_GameObjRank;
	public UILabel	  m_LabelRank;
	
	private SpaceLayer m_SpaceLayer;
	private int m_curIndex;
	
	void Awake ()
	{
		UIEventListener.Get (this.m_ButtonBuy.gameObject).onClick = OnBuy;
	}
	
	void Start ()
	{
	}

	void Update ()
	{
	}
	
	public void setListener (SpaceLayer spaceLayer)
	{
		this.m_SpaceLayer = spaceLayer;
	}
	
	public void updateValue (int index)
	{
		m_curIndex = index;
		// SpaceLayer.Update calls this every frame for each button near the centre, so nLevel
		// keeps following the scroll.
		GameConfig.nLevel = m_curIndex;
		
		m_SpriteName.spriteName = NAME + index;
		
		// Indices from LEVEL_ThisVersion upward get the closed view without any save lookup.
		if (index < GameConfig.LEVEL_ThisVersion)
		{
			if (GameSave.instance.GetLevelState (index) == GameSave.LevelState.Lock)
			{
				m_GameObjectLock.gameObject.SetActive (true);
				m_GameObjectUnLock.gameObject.SetActive (false);
				m_GameObjectClose.gameObject.SetActive (false);
			
				MainUIManager.instance.m_CommonLayer.hideNext ();
			
				GameData.SpaceData spaceData = GameData.instance.getSpaceData (index);
			
				m_LabelUnLockScore.text = string.Empty + spaceData.nUnlockScore;
			
				m_SpriteUnLockName.spriteName = NAME_UNLOCK + index;
			
				m_LabelPrice.text = GameTools.numberToString ((uint)spaceData.nPrice);
			
				// Each language has its own positions for the unlock name sprite and the score
				// label. Any language not listed uses the default layout.
				switch (GameConfig.nLanguage)
				{
				case Language.CHINESE:
					m_SpriteUnLockName.transform.localPosition = new Vector3 (-46.4f, 35.8f, 0);
					m_LabelUnLockScore.transform.localPosition = new Vector3 (-156.2f, -12, 0);
					break;
				case Language.JAPANESE:
					
					m_SpriteUnLockName.transform.localPosition = new Vector3 (-36.4f, 42.5f, 0);
					m_LabelUnLockScore.transform.localPosition = new Vector3 (-186.8f, -7.1f, 0);
					break;
				case Language.KOREAN:
					m_SpriteUnLockName.transform.localPosition = new Vector3 (-89.8f, -71.4f, 0);
					m_LabelUnLockScore.transform.localPosition = new Vector3 (-186.8f, -14.3f, 0);
					break;
				default:
					m_SpriteUnLockName.transform.localPosition = new Vector3 (-123.9f, -47.5f, 0);
					m_LabelUnLockScore.transform.localPosition = new Vector3 (-181.1f, -0.5f, 0);
					break;
				}
			}
			else
			{
				m_GameObjectLock.gameObject.SetActive (false);
				m_GameObjectUnLock.gameObject.SetActive (true);
				m_GameObjectClose.gameObject.SetActive (false);
			
				MainUIManager.instance.m_CommonLayer.showNext ();
				
				m_LabelScore.text = GameTools.numberToString ((uint)MonoSingleton<AspNetSave>.instance.getScoreOfLevel(index));
				
				int rank = MonoSingleton<AspNetSave>.instance.getRankOfLevel(index);
				// The rank row is shown only when the score is positive and the rank is strictly
				// between 0 and int.MaxValue. Otherwise the row is hidden.
				if(MonoSingleton<AspNetSave>.instance.getScoreOfLevel(index) > 0 && rank > 0 && rank < int.MaxValue)
				{
					if(!m_GameObjRank.activeSelf)
					{
						m_GameObjRank.SetActive(true);
					}
					m_LabelRank.text = GameTools.numberToString((uint)rank);
				}
				else
				{
					if(m_GameObjRank.activeSelf)
					{
						m_GameObjRank.SetActive(false);
					}
				}
			}
		}
		else
		{
			m_GameObjectLock.gameObject.SetActive (false);
			m_GameObjectUnLock.gameObject.SetActive (false);
			m_GameObjectClose.gameObject.SetActive (true);
			
			MainUIManager.instance.m_CommonLayer.hideNext ();
		}
	}
	
	
	public void OnBuy (GameObject obj)
	{
		GameData.SpaceData spaceData = GameData.instance.getSpaceData (m_curIndex);
		// The bool result from useGold decides what happens. On false, nothing is unlocked and the
		// warning panel appears instead.
		if (GoldManager.instance.useGold ((uint)spaceData.nPrice))
		{
			GameSave.instance.setLevelUnLock (m_curIndex);
			
			// Redraws at once so the unlocked view replaces the lock view.
			updateValue(m_curIndex);
			
			UMengMobclick.instance.GameAnalytics_Buy("解锁场景_" + m_curIndex, 1, spaceData.nPrice);
			UMengMobclick.instance.GameAnalytics_Use("解锁场景_" + m_curIndex, 1, spaceData.nPrice);
		}
		else
		{
			WarnPanel.WARN ();
		}
	}
}
