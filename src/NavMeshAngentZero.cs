using UnityEngine;

/// <summary>
/// Pins this object to its parent's origin with no local rotation on every frame.
/// </summary>
public class NavMeshAngentZero : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(0,0,0);
    }
}
