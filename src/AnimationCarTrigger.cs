using UnityEngine;

public class AnimationCarTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Loads "MainScene" when an object whose root is named "Car 1" or "Car 2" enters the trigger.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("other.name = "+ other.name);
        if (other.transform.root.name == "Car 1" || other.transform.root.name == "Car 2")
        {
            Application.LoadLevel(SceneName.nMain);
        }
    }
}
