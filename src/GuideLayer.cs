/*
 * Multi-page tutorial popup. Pages sit side by side one screen width apart. The next button slides
 * all of them left 60 units per frame until the current page reaches x 0, hiding the button during
 * the slide. Pressing next on the last page, while the state is Guide, clears the saved guide
 * flag, pops this layer and starts the game. The centre and upward moves are overridden to happen
 * instantly, calling the finish hooks directly.
 */
using UnityEngine;

public class GuideLayer : GamePopUpLayer
{
	private int m_page;
	public UIButton m_ButtonNext;
	public Transform[] transPages;

	void Awake ()
	{
		UIEventListener.Get (m_ButtonNext.gameObject).onClick = OnNext;

		m_page = 0;
		for (int index = 0; index < transPages.Length; index++) {
			// With a width of 1920, pages start at x 0, 1920, 3840 and so on.
			transPages [index].localPosition = new Vector3 (index * getDisplayPixel ().x, 0, 0);
		}
	}

	void OnNext (GameObject obj)
	{
		m_page++;
		if (m_page >= transPages.Length) {
			OnStart (obj);
			return;
		}

		moveToNext = true;
		m_ButtonNext.gameObject.SetActive (false);
	}

	void OnStart (GameObject obj)
	{
		if (GameSystem.m_GameState == GameState.Guide) {
			GameSave.instance.guide = false;

			GameUIManager.instance.popLayer ();
			GameUIManager.instance.OnStart ();
		}
	}

	private bool moveToNext = false;

	void Update ()
	{
		if (moveToNext) {
			for (int index = 0; index < transPages.Length; index++) {
				Vector3 pos = transPages [index].localPosition;
				pos.x -= 60; 
				// Each page's goal is width times (index - m_page). All pages move by the same
				// step, so they reach their goals on the same frame and are snapped there.
				if (pos.x <= getDisplayPixel ().x * (index - m_page)) {
					pos.x = getDisplayPixel ().x * (index - m_page);
					moveToNext = false;
					m_ButtonNext.gameObject.SetActive (true);
				}

				transPages [index].localPosition = pos;
			}
		}
	}

	public override void moveLayerToCenter ()
	{
		gameObject.SetActive (true);

		m_page = 0;
		for (int index = 0; index < transPages.Length; index++) {
			transPages [index].localPosition = new Vector3 (index * getDisplayPixel ().x, 0, 0);
		}

		initLayer ();
		layerToCenterFinish ();
	}

	public override void moveLayerToUpper ()
	{
		// Skips the tween, so the layer deactivates and the manager is notified at once.
		layerToUpperFinish ();
	}

	public override void initLayer ()
	{
	}

	public override void layerToCenterFinish ()
	{
	}
}
