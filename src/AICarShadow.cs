/*
 * Keeps a shadow projector object 3 units above lookAtTarget, turning with the target's yaw only,
 * and destroys itself once the target is gone. The first child's projector follows
 * PauseLayer.On_ChangeQuality; the handler is added in OnEnable and removed again on disable or
 * destroy.
 */
using UnityEngine;

public class AICarShadow : MonoBehaviour {

    public Transform lookAtTarget;

    public Projector m_Projector;

    void OnEnable()
    {
        PauseLayer.On_ChangeQuality += On_ChangeQuality;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        PauseLayer.On_ChangeQuality -= On_ChangeQuality;
    }

    void Start()
    {
        m_Projector = transform.GetChild(0).GetComponent<Projector>();
    }

    void Update()
    {
        if (lookAtTarget)
        {
            transform.position = lookAtTarget.position + Vector3.up*3;
            transform.rotation = Quaternion.Euler(0, lookAtTarget.rotation.eulerAngles.y, 0);
        }
        else
        {
            GameObject.Destroy(gameObject);
        }
    }

    void On_ChangeQuality(bool isOpen)
    {
        m_Projector.enabled=isOpen;
    }
}
