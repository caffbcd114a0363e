/*
 * Moves a camera along PathPosition at a constant speed while keeping it aimed at m_target, so the
 * whole path takes moveTime seconds. Init must run before DoAnimation. It creates a camera when
 * none is assigned, places the camera at the first point and works out the speed. DoAnimation is
 * called once per frame and returns true when the last point is reached.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraAnimation {

    public Camera m_Camera;
    GameObject tempCamera;

    public Transform m_target;

    public Transform[] PathPosition;

    public bool isStart = true;
    public float moveTime = 5;

    int targetIndex;
    float moveSpeed = 0;
    bool inited = false;
    // Use this for initialization
    public void Init() {
        if (PathPosition.Length > 0) {
            if (!m_Camera) {
                tempCamera = new GameObject();
                tempCamera.name = "AnimationCamera";
                m_Camera=tempCamera.AddComponent<Camera>();

                tempCamera.AddComponent<GUILayer>();
                tempCamera.AddComponent<AudioListener>();

                m_Camera.depth = 0;
                int layer = LayerMask.NameToLayer("mapsystem");
                layer = 1 << layer;
                // Clears the mapsystem bit, so this camera does not draw that layer.
                m_Camera.cullingMask = m_Camera.cullingMask & (~layer);
                MainGame.Instance.m_ProFlareBatch.SwitchCamera(m_Camera);
                MainGame.Instance.m_ProFlareBatch.ForceRefresh();
            }
            m_Camera.transform.position = PathPosition[0].position;
            m_Camera.transform.LookAt(m_target);
            // Keeps the pitch and yaw from LookAt and zeroes the roll.
            m_Camera.transform.rotation = Quaternion.Euler(m_Camera.transform.rotation.eulerAngles.x, m_Camera.transform.rotation.eulerAngles.y, 0);
            targetIndex = 1;
        }
        inited = true;
        computeMoveSpeed();
    }

    void computeMoveSpeed()
    {
        float pathLength = 0;
        for (int i = 0; i < PathPosition.Length-1; i++)
        {
            pathLength += Vector3.Distance(PathPosition[i].position, PathPosition[i+1].position);
        }
        // Points 10 and 15 units apart with moveTime 5 give 25/5 = 5 units per second, and a path
        // with a single point gives speed zero.
        moveSpeed = pathLength / moveTime;
    }

    public bool DoAnimation()
    {
        if (targetIndex >= PathPosition.Length)
        {
            return true;
        }
        m_Camera.transform.LookAt(m_target);
        m_Camera.transform.position = Vector3.MoveTowards(m_Camera.transform.position, PathPosition[targetIndex].position, moveSpeed* Time.deltaTime);
        if (m_Camera.transform.position == PathPosition[targetIndex].position)
        {
            targetIndex++;
            if (targetIndex>= PathPosition.Length)
            {
                return true;
            }
        }

        if (m_Camera.transform.position == PathPosition[PathPosition.Length - 1].position)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys only the camera object that Init created; an m_Camera assigned from outside is left
    /// alone.
    /// </summary>
    public void ClearCamera()
    {
        GameObject.Destroy(tempCamera);
    }
}
