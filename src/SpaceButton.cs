/*
 * Level-select button. It picks lock or unlock sprites from the level's saved state and caches
 * that state. When an unlocked button is clicked, it stores the level in GameConfig.nLevel and
 * pushes the Prop layer. SpaceLayer calls initWithLevel once per level and setCenter every frame.
 */
using UnityEngine;

public class SpaceButton : MonoBehaviour
{
	private const string DEMO = "Demo";
	private const string LOCK_B = "LockBG";
	private const string LOCK_F = "LockFront";
	private const string UNLOCK_B = "UnLockBG";
	private const string UNLOCK_F = "UnLockFront";
	
	public UISprite m_ButtonF;
	public UISprite m_ButtonB;
	public UISprite m_Sprite;
	
	private int m_iLevel;
	private GameSave.LevelState levelState;
	
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
	
	public void initWithLevel (int level)
	{
		m_iLevel = level;
		
		// For level 2 the sprite name is Demo2.
		m_Sprite.spriteName = DEMO + m_iLevel;
		if (GameSave.instance.GetLevelState (m_iLevel) == GameSave.LevelState.Lock)
		{
			m_ButtonF.spriteName = LOCK_F;
			m_ButtonB.spriteName = LOCK_B;
		}
		else
		{
			m_ButtonF.spriteName = UNLOCK_F;
			m_ButtonB.spriteName = UNLOCK_B;
		}
		
		levelState = GameSave.instance.GetLevelState (m_iLevel);
	}
	
	public void setCenter (bool isCenter)
	{
		// The sprites are rebuilt only when the saved state differs from the cached one, for
		// example after a purchase unlocks the level. The isCenter argument is not read.
		if (GameSave.instance.GetLevelState (m_iLevel) == levelState
			)
		{
			return;
		}
		this.initWithLevel (this.m_iLevel);
		
	}
	
	void OnClick ()
	{
		if (GameSave.instance.GetLevelState (this.m_iLevel) != GameSave.LevelState.Lock)
		{
			GameConfig.nLevel = this.m_iLevel;
			MainUIManager.instance.pushLayer (MainUIManager.MainUIState.Prop);
			MonoSingleton<SoundControl>.instance.PlaySound (SoundEnum.Button);
		}
	}
}
