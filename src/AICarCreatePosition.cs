/*
 * Tells whether a spawn point is occupied: any collider within 3 units that is not on the ground
 * layer counts, and the red ray only marks the point in the Scene view.
 */
using UnityEngine;

public class AICarCreatePosition : MonoBehaviour {

    public bool IsHaveSomething()
    {
        Debug.DrawRay(transform.position,transform.forward*2.5f,Color.red);
        
        Collider[] colliders = Physics.OverlapSphere(transform.position,3f);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.layer != LayerMask.NameToLayer("ground"))
            {
                return true;
            }
        }
        return false;
    }
}
