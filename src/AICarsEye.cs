/*
 * Declares eight probe Transforms for a car, each paired with a RaycastHit and a bool flag, plus a
 * layer mask and a pick distance that defaults to 100. The class computes nothing itself, so the
 * hits and flags hold whatever is assigned to these public fields.
 */
using UnityEngine;



public class AICarsEye : MonoBehaviour {

    public LayerMask _layer;

    public Transform eyeForward;
    public Transform eyeLeftForward;
    public Transform eyeRightForward;

    public Transform eyeLeft;
    public Transform eyeRight;

    public Transform eyeLeftRecede;
    public Transform eyeRightRecede;
    public Transform eyeRecede;

    public RaycastHit hitForward;
    public RaycastHit hitLeftForward;
    public RaycastHit hitRightForward;

    public RaycastHit hitLeft;
    public RaycastHit hitRight;

    public RaycastHit hitLeftRecede;
    public RaycastHit hitRightRecede;
    public RaycastHit hitRecede;

    public bool isForward = false;
    public bool isLeftForward = false;
    public bool isRightForward = false;
    public bool isLeft = false;
    public bool isRight = false;
    public bool isLeftRecede = false;
    public bool isRightRecede = false;
    public bool isRecede = false;

    public float pickDistance = 100;

    void Start () {

    }
	
	void FixedUpdate () {
    }
}
