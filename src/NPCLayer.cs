/*
 * Manages the stack of ally health rows. Items live in two lists: m_ArrayList holds the visible
 * rows in order, and m_ArrayListFreezing holds hidden rows waiting to be reused. initBlood reuses
 * an item with the same index from either list, or instantiates one into the waiting list with
 * alpha 0. The first damage moves an item to the end of the visible list and plays its appear
 * animation. Only the top row fades after 2s; actionFinish then returns it to waiting and starts
 * the fade on the new top. Update slides each row to its slot.
 */
using UnityEngine;
using System.Collections;

public class NPCLayer : MonoBehaviour
{
	private const float OFFSET_Y = -90;
	public GameObject m_PrefabItemNPC;

	//显示列队
	private ArrayList m_ArrayList;

	//等待列队
	private ArrayList m_ArrayListFreezing;

	void Awake ()
	{
		m_ArrayListFreezing = new ArrayList ();
		m_ArrayList = new ArrayList ();
	}

	public void initBlood (int index, float full)
	{
		for (int i=0; i<m_ArrayList.Count; i++) {
			NPCItem item = (NPCItem)m_ArrayList [i];

			if (item.index == index) {
				item.init (item.index, full);
				// The row is hidden again but stays in whichever list it is in.
				item.GetComponent<UIWidget> ().alpha = 0;
				return;
			}
		}

		for (int i=0; i<m_ArrayListFreezing.Count; i++) {
			NPCItem item = (NPCItem)m_ArrayListFreezing [i];
			if (item.index == index) {
				item.init (item.index, full);
				item.GetComponent<UIWidget> ().alpha = 0;
				return;
			}
		}

		GameObject go = (GameObject)Instantiate (m_PrefabItemNPC);
		go.name = "NPC-Item-" + index;
		go.transform.parent = gameObject.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		NPCItem newItem = go.GetComponent<NPCItem> ();
		newItem.GetComponent<UIWidget> ().alpha = 0;
		m_ArrayListFreezing.Add (newItem);
		newItem.init (index, full);
	}

	public void dropBlood (int index, float offset)
	{
		// A zero offset passes this check, but NPCItem.dropBlood ignores it.
		if (offset < 0)
			return;
		
		for (int i=0; i<m_ArrayList.Count; i++) {
			NPCItem item = (NPCItem)m_ArrayList [i];

			if (item.index == index) {
				item.dropBlood (item.index, offset);
				// startAction runs before alpha is set to 1, because it plays the appear animation
				// only while alpha is still 0.
				startAction (item);
				item.GetComponent<UIWidget> ().alpha = 1;

				// Only the top row gets a fade timer; lower rows wait until actionFinish promotes
				// them.
				if (i == 0) {
					startActionColse (item);
				}

				return;
			}
		}

		for (int i=0; i<m_ArrayListFreezing.Count; i++) {
			NPCItem item = (NPCItem)m_ArrayListFreezing [i];
			if (item.index == index) {
				m_ArrayListFreezing.RemoveAt (i);
				m_ArrayList.Add (item);

				// The row is placed directly in its slot; a third visible row goes to y -180.
				item.transform.localPosition = new Vector3 (0, OFFSET_Y * (m_ArrayList.Count - 1), 0);

				item.dropBlood (item.index, offset);
				startAction (item);
				item.GetComponent<UIWidget> ().alpha = 1;

				// Joining an empty list makes this row the top one, so its fade timer starts now,
				// after the appear animation has seen the row hidden.
				if ((m_ArrayList.Count - 1) == 0) {
					startActionColse (item);
				}
				return;
			}
		}
	}

	void Update ()
	{
		float speed = 5;

		for (int i=0; i<m_ArrayList.Count; i++) {
			float y = OFFSET_Y * i; 
			NPCItem item = (NPCItem)m_ArrayList [i];

			Vector3 vector = item.transform.localPosition;

			// A row within 5 units of its slot snaps there; otherwise it moves 5 units per frame
			// toward it. For example, a row at -90 with target 0 moves to -85.
			if (vector.y + speed >= y && vector.y - speed <= y) {
				vector.y = y;
			} else if (vector.y + speed < y) {
				vector.y += speed;
			} else {
				vector.y -= speed;
			}

			item.transform.localPosition = vector;
		}
	}

	/// <summary>
	/// 1.出现动画
	/// 2.如果没出现过，则出现动画，然后才是下滚
	/// </summary>
	private void startAction (NPCItem item)
	{
		Debug.LogError ("item.GetComponent<UIWidget>().alpha = " + item.GetComponent<UIWidget> ().alpha);

		//出现过一次了，后面就不出现了
		if (item.GetComponent<UIWidget> ().alpha > 0) {
			return;
		}

		item.transform.localScale = new Vector3 (0, 1, 1);
		TweenScale.Begin (item.gameObject, 0.1f, Vector3.one);
	}

	/// <summary>
	/// 2秒后渐隐消失
	/// </summary>
	private void startActionColse (NPCItem item)
	{
		item.GetComponent<UIWidget> ().alpha = 1;
		// The row fades from 1 to 0 over 0.5s after a 2s delay. The callback then calls the item's
		// actionFinish, which calls back into actionFinish(index) here.
		TweenAlpha tfAlpha = TweenAlpha.Begin (item.gameObject, 0.5f, 0);
		tfAlpha.eventReceiver = item.gameObject;
		tfAlpha.callWhenFinished = "actionFinish";
		tfAlpha.delay = 2f;
	}

	public void actionFinish (int index)
	{
		for (int i=0; i<m_ArrayList.Count; i++) {
			NPCItem item = (NPCItem)m_ArrayList [i];
			if (item.index == index) {
				// The remaining rows shift up one slot index, and Update slides them into place.
				m_ArrayList.RemoveAt (i);
				m_ArrayListFreezing.Add (item);

				// The new top row starts its own 2s fade.
				if (m_ArrayList.Count > 0) {
					startActionColse ((NPCItem)m_ArrayList [0]);
				}
				return;
			}
		}
	}

	public void Clean ()
	{
	}
}
