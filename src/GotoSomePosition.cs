/*
 * When the on-screen button is pressed, this computes a NavMesh path from a child agent to target
 * and logs its status and corners. It then draws the path as red debug lines every frame.
 */
using UnityEngine;

public class GotoSomePosition : MonoBehaviour {
    public Transform target;
    public NavMeshPath path;
    NavMeshAgent navMeshAgent;

    // Use this for initialization
    void Start()
    {
        // Expects a direct child named NavMeshAgent that carries that component.
        navMeshAgent = transform.FindChild("NavMeshAgent").GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (path != null)
        {
            DrawLine(path.corners);
        }
    }

    void GetPath()
    {
        path = new NavMeshPath();

        navMeshAgent.CalculatePath(target.position, path);

        // Only a partial path is singled out; complete and invalid paths both take the else
        // branch.
        if (path.status == NavMeshPathStatus.PathPartial)
        {
            Debug.Log("path.status == NavMeshPathStatus.PathPartial");
        }
        else
        {
            Debug.Log("?????????????????????????");
        }

        if (path.corners.Length > 0)
        {
            for (int i = 0; i < path.corners.Length; i++)
            {
                Debug.Log("path.corners["+i+"] = "+path.corners[i]);
            }
        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 50), "GetPath"))
        {
            GetPath();
        }
    }

    void DrawLine(Vector3[] corners)
    {
        // Draws one segment for each pair of neighbouring corners, so three corners give two
        // segments and fewer than two corners draw nothing.
        for (int i = 0; i < corners.Length - 1; i++)
        {
            Debug.DrawLine(corners[i], corners[i + 1], Color.red);
        }
    }
}
