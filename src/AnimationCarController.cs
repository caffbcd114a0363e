/*
 * Each frame feeds a VehicleController from one public value: a positive value becomes the
 * throttle with the brake off, and zero or less gives full brake with no throttle.
 */
using UnityEngine;
using EVP;

public class AnimationCarController : MonoBehaviour {

    VehicleController target;

    public float throlleInput = 0;
    public float ThrolleInput
    { set { throlleInput = value; } get { return throlleInput; } }



    // Use this for initialization
    void Start ()
    {
        target = GetComponent<VehicleController>();
    }
	
	// Update is called once per frame
	void Update () {
        if (throlleInput > 0)
        {
            target.throttleInput = throlleInput;
            target.brakeInput = 0;
        }
        else
        {
            target.throttleInput = 0;
            target.brakeInput = 1;
        }
    }
}
