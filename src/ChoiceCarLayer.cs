/*
 * Car selection screen. The arrow buttons step the shared GameConfig.nCar and turn the 3D car
 * picker. refresh clamps the index to 0..3, hides the arrow at either end, and passes the index to
 * the info panel. refresh runs on Start and each time the layer is shown.
 */
using UnityEngine;

public class ChoiceCarLayer : MainUILayer {

    public ChoiceCarInfo m_ChoiceCarInfo;
    
    public UIButton m_ButtonLeft;
    
    public UIButton m_ButtonRight;

	void Awake()
	{
        UIEventListener.Get(m_ButtonLeft.gameObject).onClick = OnPre;
        UIEventListener.Get(m_ButtonRight.gameObject).onClick = OnNext;
    }

    // Use this for initialization
    void Start () {
        refresh();
    }

    void OnReturn( GameObject obj )
    {
        MainUIManager.instance.popLayer();
    }

    void OnMission( GameObject obj )
    {
        MainUIManager.instance.pushLayer(MainUIManager.MainUIState.Space);
    }

    void OnPre(GameObject obj)
    {
        // The value is changed before refresh clamps it, so the clamp in refresh is what keeps
        // nCar inside 0..3.
        GameConfig.nCar--;
        refresh();
        ChooseCar3D.m_Instance.Pre();
    }

    void OnNext(GameObject obj)
    {
        GameConfig.nCar++;
        refresh();
        ChooseCar3D.m_Instance.Next();
    }

    void OnCars(GameObject obj)
    {
        ChooseCar3D.m_Instance.showChoiceCar();
        refresh();
    }

    void OnShop(GameObject obj)
    {
        MainUIManager.instance.pushLayer(MainUIManager.MainUIState.Shop);
    }

    public override void showLayerFinish()
    {
        refresh();
    }

    void refresh()
    {
        // At the first car the left arrow is hidden, so it cannot be pressed to go below 0.
        if (GameConfig.nCar <= 0)
        {
            GameConfig.nCar = 0;
            m_ButtonLeft.gameObject.SetActive(false);
        }
        else
        {
            m_ButtonLeft.gameObject.SetActive(true);
        }

        // 3 is the last car this screen allows. Reaching it hides the right arrow.
        if (GameConfig.nCar >= 3)
        {
            GameConfig.nCar = 3;
            m_ButtonRight.gameObject.SetActive(false);
        }
        else
        {
            m_ButtonRight.gameObject.SetActive(true);
        }

        m_ChoiceCarInfo.setChoiceCarIndex(GameConfig.nCar);
    }
}
