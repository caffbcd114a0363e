using UnityEngine;

public class IconActive : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Hides the object.
	/// </summary>
	public void Finish()
	{
		gameObject.SetActive(false);
	}
}
