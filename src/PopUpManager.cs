using UnityEngine;

/// <summary>
/// Turns every popup on in Awake and off in Start so each runs its own Awake before being hidden.
/// </summary>
public class PopUpManager : MonoBehaviour {
    public GameObject[] m_allPopUpPanel;

    void Awake()
    {
        for (int i = 0; i < m_allPopUpPanel.Length; i++)
        {
            m_allPopUpPanel[i].SetActive(true);
        }
    }
	// Use this for initialization
	void Start () {
	    for (int i = 0; i < m_allPopUpPanel.Length; i++)
        {
            m_allPopUpPanel[i].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
