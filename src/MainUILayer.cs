/*
 * Base class for menu screens. showLayer activates the object and then calls the subclass's
 * showLayerFinish hook. hideLayer only deactivates it.
 */
using UnityEngine;

public abstract class MainUILayer : MonoBehaviour {
    public abstract void showLayerFinish();
	
	void Start ()
    {

    }

    void Update ()
    {

    }

    public void showLayer()
    {
        this.gameObject.SetActive(true);
        showLayerFinish();
    }

    public void hideLayer()
    {
        this.gameObject.SetActive(false);
    }
}
