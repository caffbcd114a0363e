/*
 * Orbits the camera around a target on the car-selection screen. Each Update turns the yaw x
 * automatically until a swipe or pinch switches to manual mode. It eases the camera's angles
 * toward the target's yaw plus x and the pitch y. It takes a distance either from raycasts through
 * the view corners or from the pinch-controlled distance, then places the camera on that radius
 * around the target. ReSetCamera jumps to a fixed view and returns to auto rotation. Touch
 * handlers are attached to EasyTouch only while enabled.
 */
using UnityEngine;
/**
 * 选择车辆界面的相机控制脚本
 * **/
public class ChoiseCarCamera : MonoBehaviour {
    public Transform target;
    public float distance = 15f;
    public float x = 0f;
    public float y = 0f;
    public float yMinLimit = 5f;
    public float yMaxLimit = 85f;
    public float distMinLimit = 5f;
    public float distMaxLimit = 50f;
    public float rotationDamping = 3f;
    public bool useRay = true;
    public float distDamping = 4f;

    private float wantedRotationAnglex, wantedRotationAngley;
    private float currentRotationAnglex, currentRotationAngley;
    private float dist, currentDist;
    private float distanceTemp;
    public LayerMask isIgnoreColliders;
    private Vector2 ptCache;

    //车辆自动旋转速度  
    private float autoRotateSpeed = 30f;
    /// <summary>
    /// Set in Awake; Instance returns null until then.
    /// </summary>
    private static ChoiseCarCamera _instance;

    /// <summary>
    /// 车辆相机动作模式→自动旋转或手动旋转
    /// </summary>
    enum ChoiseCarCameraMode
    { 
        AUTO,
        /// <summary>
        /// In this mode Update leaves x alone, so the view holds still until a touch moves it.
        /// </summary>
        HADE
    }
    private ChoiseCarCameraMode _ChoiseCarCameraMode;

    public static ChoiseCarCamera Instance
    {
        get{return _instance;}
    }

    void Awake() 
    {
        _instance = this;
    }

	void Start () {
        // Both start at the inspector distance, so the first frames do not sweep in from zero.
        dist = distance;
        currentDist = dist;
        // Only these two layers block the camera lines; whatever the inspector set is overwritten
        // here.
        isIgnoreColliders = (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("3D-AD"));
        _ChoiseCarCameraMode = ChoiseCarCameraMode.AUTO;
	}

    void Update()
    {
        switch (_ChoiseCarCameraMode)
        {
            case ChoiseCarCameraMode.AUTO:
                x -= autoRotateSpeed * Time.deltaTime;
                break;
            case ChoiseCarCameraMode.HADE:

                break;
        }
        
        // Yaw wraps within ±360, so it can turn full circles; pitch stays within yMinLimit to yMaxLimit.
        x = MathTools.ClampAngle(x, -360f, 360f);
        y = MathTools.ClampAngle(y, yMinLimit, yMaxLimit);

        // Yaw is measured from the target's heading, so turning the target turns the orbit with
        // it.
        wantedRotationAngley = target.eulerAngles.y + x;
        wantedRotationAnglex = y;

        currentRotationAngley = transform.eulerAngles.y;
        currentRotationAnglex = transform.eulerAngles.x;


        // LerpAngle takes the short way round, so going from 350 to 10 degrees turns 20 degrees,
        // not 340. With rotationDamping 3 at 60 fps, each frame closes about 5% of the gap.
        currentRotationAngley = Mathf.LerpAngle(
          currentRotationAngley, wantedRotationAngley,
        rotationDamping * Time.deltaTime);
        currentRotationAnglex = Mathf.LerpAngle(
           currentRotationAnglex, wantedRotationAnglex,
        rotationDamping * Time.deltaTime);


        if (useRay)
            RayCastSomeThing();
        else
        {
            distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
            dist = Mathf.Lerp(dist, distance, distDamping * Time.deltaTime);
        }

        // In ray mode dist jumps straight to the ray result, so this second ease is what keeps the
        // camera from snapping.
        currentDist = Mathf.Lerp(currentDist, dist, distDamping * Time.deltaTime);
        transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);
        // Places the camera currentDist units behind its own forward axis, centred on the target.
        transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -currentDist) + target.position;
    }

    /// <summary>
    /// 线碰撞检测避免相机穿模
    /// </summary>
    private void RayCastSomeThing()
    {

        // Takes the shortest of four hit distances, one line through each corner of the near clip
        // plane, and compares it with the clamped distance.
        float minHitDist;
        float hitDist1, hitDist2, hitDist3, hitDist4;

        //计算并设置4条射线的位置
        Vector3 corner = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 0, GetComponent<Camera>().nearClipPlane));
        hitDist1 = LineHit(corner);

        corner = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 1, GetComponent<Camera>().nearClipPlane));
        hitDist2 = LineHit(corner);

        corner = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1, 1, GetComponent<Camera>().nearClipPlane));
        hitDist3 = LineHit(corner);

        corner = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1, 0, GetComponent<Camera>().nearClipPlane));
        hitDist4 = LineHit(corner);



        if (hitDist1 < hitDist2)
            minHitDist = hitDist1;
        else
            minHitDist = hitDist2;

        if (hitDist3 < minHitDist)
            minHitDist = hitDist3;

        if (hitDist4 < minHitDist)
            minHitDist = hitDist4;


        distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
        distanceTemp = distance;
        // When a wall is nearer than the wanted distance, dist becomes the hit plus 0.2: distance
        // 15 with the nearest hit at 6 gives 6.2.
        if (minHitDist < distanceTemp)
            distanceTemp = minHitDist + 0.2f;
        dist = distanceTemp;
    }

    float LineHit(Vector3 corner)
    {
        RaycastHit colliderdHit;
        float hitDist;
        Vector3 lineEnd = target.position;
        // direction points from the corner to the target, so subtracting it runs the line from the
        // target out through the corner, distMaxLimit long.
        Vector3 direction = (target.position - corner).normalized;
        lineEnd -= distMaxLimit * direction;

        UnityEngine.Debug.DrawLine(target.position, lineEnd, Color.blue);
        // Returns distance when nothing is hit, so a clear corner never shortens the camera.
        if (Physics.Linecast(target.position, lineEnd, out colliderdHit, isIgnoreColliders))
            hitDist = Vector3.Distance(target.position, colliderdHit.point);
        else
            hitDist = distance;

        return hitDist;

    }

    #region easyTouch 添加触摸事件
    void OnEnable()
    {
        // Handlers are removed on both disable and destroy; removing a delegate that is not
        // attached does nothing.
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
        EasyTouch.On_TouchUp += On_TouchUp;

        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;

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
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
        EasyTouch.On_TouchUp -= On_TouchUp;

        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
    }

    void On_SwipeStart(Gesture gesture)
    {
        // Keeps the start point, so the first On_Swipe delta is measured from where the finger
        // went down.
        ptCache = gesture.position;

        //如果当前是自动时进入手动模式
        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.AUTO)
            _ChoiseCarCameraMode = ChoiseCarCameraMode.HADE;
    }

    void On_Swipe(Gesture gesture)
    {

        // 进入多指触摸模式 屏蔽单指触摸 
        if (EasyTouch.GetTouchCount() == 2)
            return;

        Vector2 pt = gesture.position;

        // Each pixel of drag turns 0.3 degrees: a 100-pixel move right adds 30 to x. A move up
        // lowers y, which Update clamps to yMinLimit..yMaxLimit.
        float deltaX = (pt.x - ptCache.x) * 0.3f;
        float deltaY = (pt.y - ptCache.y) * 0.3f;

        

        x += deltaX;
        y -= deltaY;

        ptCache = pt;
    }
    void On_SwipeEnd(Gesture gesture)
    {

    }

    void On_TouchUp(Gesture gesture)
    {
    }

    void On_PinchIn(Gesture gesture)
    {
        if (gesture == null)
            return;

        //如果当前是自动时进入手动模式
        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.AUTO)
            _ChoiseCarCameraMode = ChoiseCarCameraMode.HADE;

        // The step is scaled by frame time; pinching in moves the camera out, stopping at
        // distMaxLimit.
        float pinchStep = Time.deltaTime * gesture.deltaPinch;
        if (distance + pinchStep >= distMaxLimit)
            distance = distMaxLimit;
        else
            distance += pinchStep;
    }

    void On_PinchOut(Gesture gesture)
    {
        if (gesture == null)
            return;
        //如果当前是自动时进入手动模式
        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.AUTO)
            _ChoiseCarCameraMode = ChoiseCarCameraMode.HADE;

        float pinchStep = Time.deltaTime * gesture.deltaPinch;
        // Pinching out moves the camera closer, stopping at distMinLimit.
        if (distance - pinchStep <= distMinLimit)
            distance = distMinLimit;
        else
            distance -= pinchStep;
    }


    #endregion

    public void ReSetCamera()
    {
        // Fixed view: yaw of -170 from the target's heading and pitch of 30, then clamped.
        x = -170f;
        y = 30f;

        x = MathTools.ClampAngle(x, -180f, 180f);
        y = MathTools.ClampAngle(y, yMinLimit, yMaxLimit);

        wantedRotationAngley = target.eulerAngles.y + x;
        wantedRotationAnglex = y;

        // Current angles are set straight to the wanted ones, so the view jumps instead of easing,
        // while the distance still takes only one eased step.
        currentRotationAngley = wantedRotationAngley;
        currentRotationAnglex = wantedRotationAnglex;
        if (useRay)
            RayCastSomeThing();
        else
        {
            distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
            dist = Mathf.Lerp(dist, distance, distDamping * Time.deltaTime);
        }

        currentDist = Mathf.Lerp(currentDist, dist, distDamping * Time.deltaTime);
        transform.rotation = Quaternion.Euler(currentRotationAnglex, currentRotationAngley, 0);
        transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -currentDist) + target.position;
        // A reset always hands control back to automatic rotation.
        if (_ChoiseCarCameraMode == ChoiseCarCameraMode.HADE)
            _ChoiseCarCameraMode = ChoiseCarCameraMode.AUTO;
    }
}
