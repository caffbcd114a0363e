/*
 * Shows the chosen car on a turntable in the car-selection scene. Start collects the cars of
 * m_carGroup into m_carArray. Reset then shows only the car whose index equals GameConfig.nCar and
 * zeroes the table. Update spins the table at a fixed rate until a swipe stops that, and while no
 * finger is down lets a swipe-given speed decay. Swipes rotate the table directly and set that
 * speed through OnDrag.
 */
using UnityEngine;
using System.Collections;

public class ChooseCar3D : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; each new instance replaces it.
    /// </summary>
    public static ChooseCar3D m_Instance = null;
    public Transform[] m_carGroup;
    private Transform m_curTrans;
    public Transform RotationTable;//转盘
    /// <summary>
    /// Coasting speed in degrees per second, set by OnDrag and shrunk each frame in Update.
    /// </summary>
    private float _RotateSpeed = 30f;


    private bool isAutoRotate = true;	//转台是否自动旋转

    //转盘触摸参数
    private bool isOnPressed = false;

	/*
	 * 选择车辆相机
	 * */
	public Camera _ChoiseCarCamera;
	//车辆数组
	public ArrayList m_carArray=new ArrayList();
	
	private Vector2 lastSwipePosition;
	/// <summary>
	/// Fallback used when Screen.dpi reports 0, so swipe angles are never divided by zero.
	/// </summary>
	private float dpi=96;
	
    void Awake()
    {
        m_Instance = this;
    }

    // Use this for initialization
	void Start ()
	{
        for(int i=0; i<m_carGroup.Length; i++)
        {
            GameObject obj = m_carGroup[i].gameObject;    
			obj.layer = LayerMask.NameToLayer("Default") ;
            obj.SetActive(true);

           // Same order as m_carGroup, so Reset can index it with GameConfig.nCar.
           m_carArray.Add(obj.transform);
        }
        RotationTable = transform.FindChild("Table");

		// ipad 上 dpi 为0 有问题
		if(Screen.dpi!=0)
		{
			dpi = Screen.dpi;
		}

        Reset();
	}

    public void Reset()
    {
		//玩家选择车辆从配置文件中读取
		
        // 隐藏所有车
		for(int i=0;i<m_carGroup.Length;i++)
		{
            // If nCar matches no index, every car is hidden and m_curTrans keeps its earlier
            // value.
            Transform trans = (Transform)m_carArray[i];
			if(i==GameConfig.nCar)
			{
                m_curTrans = trans;
                m_curTrans.gameObject.SetActive(true);
                m_curTrans.localRotation=Quaternion.identity;
			}
            else if(trans.gameObject.activeSelf)
            {
                trans.gameObject.SetActive(false);
            }
		}

		RotationTable.rotation = Quaternion.Euler (0, 0, 0);

        // Reset restores auto rotation, so switching cars or reopening the screen starts the spin
        // again.
        isAutoRotate=true;
        isOnPressed = false;

	}

    /// <summary>
    /// 展示下一个车模型
    /// </summary>
    public void Next()
	{
        int idx = GameConfig.nCar ;
        if (idx >= m_carGroup.Length) idx = 0;
        Reset();
    }
	/// <summary>
	/// 展示上一个车模型
	/// </summary>
	public void Pre()
	{
        int idx = GameConfig.nCar ;
        if (idx < 0)  idx = m_carGroup.Length - 1;

        Reset();
    }


    void Update()
    {
        if(isAutoRotate && !isOnPressed)
             TableAutoRotate();
        if(!isOnPressed)
        {
            // Multiplying by 0.85 each frame makes a speed of 100 fall to about 20 after 10
            // frames; below 0.001 it is set to 0.
            _RotateSpeed*=0.85f;
            if(_RotateSpeed<0.001f&&_RotateSpeed>=-0.001f)
            {
                _RotateSpeed=0;
            }
            TableAssistRotate();
        }
        
    }

    /// <summary>
    ///配台自动转动
    /// </summary>
    void TableAutoRotate()
    {			
        // Uses a fixed 30 degrees per second, not _RotateSpeed; while auto rotation is on, both
        // spins add together.
        RotationTable.Rotate(0f, 30f * Time.deltaTime, 0f);
       	
    }


    /// <summary>
    ///配台辅助转动
    /// </summary>
    void TableAssistRotate()
    {		
        RotationTable.Rotate(0f, _RotateSpeed*Time.deltaTime, 0f);
    }

    /// <summary>
    /// 展示车模型时屏幕上的拨动效果
    /// </summary>
    /// <param name="x">x轴位移</param>
    public void OnDrag(float x) {
		// x of 1024 gives 180 degrees per second.
		_RotateSpeed=x*180f/1024f;        //转换速度 （最大速度需要看后面的值与1024的比值）
	}

    public void OnPressed(bool press)
    {
        isOnPressed = press;
    }

	/* 隐藏选车界面*/
	public void hideChoiceCar()
	{
		_ChoiseCarCamera.enabled=false;
	}
	
	/* 展示手选车界面 */
	public void showChoiceCar()
	{
		_ChoiseCarCamera.enabled=true;
        Reset();
	}
	
	
	#region easyTouch 添加触摸事件
	void OnEnable()
	{
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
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
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
	}

    void On_SwipeStart(Gesture gesture)
    {
        isAutoRotate = false;
        lastSwipePosition = gesture.startPosition;
    }

    void On_Swipe(Gesture gesture)
    {
        // Horizontal movement is converted to inches by dpi, at 20 degrees per inch: at 96 dpi a
        // 48-pixel swipe turns the table 10 degrees.
        float angle =  (gesture.position.x - lastSwipePosition.x) / dpi * 20;
        RotationTable.Rotate(0, -angle, 0);

        // Angle per frame divided by frame time gives a rate, scaled by 10, so the table keeps
        // coasting after release.
        OnDrag(-angle / Time.deltaTime * 10);

        lastSwipePosition = gesture.position;
    }

    void On_TouchStart(Gesture gesture)
    {
        // While a finger is down, Update runs neither the auto spin nor the coasting spin.
        isOnPressed = true;
    }

    void On_TouchUp(Gesture gesture)
    {
        isOnPressed = false;
    }
	
	#endregion
}
