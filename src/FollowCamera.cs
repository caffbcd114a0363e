/*
 * Keeps a game camera following a moving target, with camera shake and a short slow-motion
 * close-up. LateUpdate eases yaw and pitch toward the target's angles plus rotationX and
 * rotationY. It takes a distance from raycasts through the view corners or from distance, and puts
 * the camera on that radius. HardSetPositionRotation does the same placement at once without
 * easing. Update runs OtherUpdate, which shakes the camera around a saved pose while
 * shake_intensity is positive. It also ends slow motion when its timer runs out, making the player
 * car the target again.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

    //相机跟随对象
    public Transform CurrentTarget;

    //玩家的车
    public Transform m_PlayerCar;

    //y距离
    public float distance = 15;
    public float yMinLimit = 0;
    public float yMaxLimit = 85;
    public float distMinLimit = 10;
    public float distMaxLimit = 40;
    //相机与障碍物的最终距离
    private float distanceTemp;

    public float distDamping = 4f;
    public float rotationDamping = 3f;

    public LayerMask isChackColliders;//射线是否检测的层;

    public bool useRay = true;

    private float dist;
    float wantedRotationAngleX, wantedRotationAngleY, wantedRotationAngleZ;
    float currentRotationAngleX, currentRotationAngleY, currentRotationAngleZ;

    public float rotationX = 0;
    public float rotationY = 0;

    private Camera m_Camera;

    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;
    private float slowMotionTime = 0;
    private float dis_for_SlowMotion = 0;

	/// <summary>
	/// index is a bit mask, not a layer number: passing 1 &lt;&lt; layer adds that layer to what
	/// the camera draws, and SubMaskLayer clears those bits.
	/// </summary>
	public void AddMaskLayer( int index)
	{
		m_Camera.cullingMask = m_Camera.cullingMask | index;
	}
	public void SubMaskLayer( int index)
	{
		m_Camera.cullingMask = m_Camera.cullingMask & (~(index));
	}
	// Use this for initialization
	void Awake()
	{
		// Both start at distance, so the first eased frames do not sweep in from zero.
		dist = distance;
		distanceTemp = distance;
		Debug.Log("dist = " + dist + "   distanceTemp = " + distanceTemp);

	}


	void Start () {

        // Only these layers block the camera lines; the inspector value is overwritten here.
        isChackColliders = (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("ground"));		//选择哪些键允许碰撞
        m_Camera = GetComponent<Camera>();

        // m_Camera must be fetched first, because the ray methods return without it. CurrentTarget
        // is read without a null check, so it has to be set before Start.
        HardSetPositionRotation();

	}
	
	// Update is called once per frame
	void Update () { 
       
       OtherUpdate();
	}

    void LateUpdate()
    { 
        // Does nothing until a target is set, and leaves the camera to the shake while it lasts.
        if (!CurrentTarget || shake_intensity > 0)
            return;

        if (transform.parent != null)//临时父节点，影响相机的第一次出现
        {
            // Detached once following begins, so later moves of the parent do not carry the
            // camera.
            transform.parent = null;
        }
        rotationX = MathTools.ClampAngle(rotationX, -180, 180);
        rotationY = MathTools.ClampAngle(rotationY, yMinLimit, yMaxLimit);

        wantedRotationAngleY = CurrentTarget.eulerAngles.y + rotationX;
        // Pitch follows the target's own pitch plus the rotationY offset, so the camera tilts with
        // slopes.
        wantedRotationAngleX = CurrentTarget.eulerAngles.x + rotationY;
        wantedRotationAngleZ = CurrentTarget.eulerAngles.z;

        currentRotationAngleY = transform.eulerAngles.y;
        currentRotationAngleX = transform.eulerAngles.x;
        currentRotationAngleZ = transform.eulerAngles.z;

        currentRotationAngleY = Mathf.LerpAngle(
           currentRotationAngleY, wantedRotationAngleY,
        rotationDamping * Time.deltaTime);
        currentRotationAngleX = Mathf.LerpAngle(
           currentRotationAngleX, wantedRotationAngleX,
        rotationDamping * Time.deltaTime);
        currentRotationAngleZ = Mathf.LerpAngle(
          currentRotationAngleZ, wantedRotationAngleZ,
        rotationDamping * 2 * Time.deltaTime);


        if (useRay)
            RayCastSomeThing();
        else
        {
            distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
            dist = Mathf.Lerp(dist, distance, distDamping * Time.deltaTime);
        }

        transform.rotation = Quaternion.Euler(currentRotationAngleX, currentRotationAngleY, 0);
        // In ray mode the distance smoothing happens inside RayCastSomeThing, through
        // distanceTemp.
        transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -dist) + CurrentTarget.position;
    }

    //强制设置 所有设置与此次赋值无关
    public void HardSetPositionRotation()
    {
        // Same placement as LateUpdate but with no easing: current angles equal the wanted ones
        // and the distance is taken directly. It runs at start and when slow motion ends.
        rotationX = MathTools.ClampAngle(rotationX, -180, 180);
        rotationY = MathTools.ClampAngle(rotationY, yMinLimit, yMaxLimit);

        wantedRotationAngleY = CurrentTarget.eulerAngles.y + rotationX;
        wantedRotationAngleX = CurrentTarget.eulerAngles.x + rotationY;
        currentRotationAngleY = wantedRotationAngleY;
        currentRotationAngleX = wantedRotationAngleX;
        if (useRay)
            HardRayCastSomeThing();
        else
        {
            distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
            dist = distance;
        }

        transform.rotation = Quaternion.Euler(currentRotationAngleX, currentRotationAngleY, 0);
        transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -dist) + CurrentTarget.position;
    }

    //硬射线  目前用于一开始选择角色时射线
    public void HardRayCastSomeThing()
    {
        if (m_Camera == null)
            return;

        float minHitDist;
        float hitDist1, hitDist2, hitDist3, hitDist4;

        //计算并设置4条射线的位置
        Vector3 corner = m_Camera.ViewportToWorldPoint(new Vector3(0, 0, m_Camera.nearClipPlane));
        hitDist1 = LineHit(corner);

        corner = m_Camera.ViewportToWorldPoint(new Vector3(0, 1, m_Camera.nearClipPlane));
        hitDist2 = LineHit(corner);

        corner = m_Camera.ViewportToWorldPoint(new Vector3(1, 1, m_Camera.nearClipPlane));
        hitDist3 = LineHit(corner);

        corner = m_Camera.ViewportToWorldPoint(new Vector3(1, 0, m_Camera.nearClipPlane));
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
        // Pulls in to 0.02 short of the nearest hit: distance 20 with a hit at 8 gives dist 7.98.
        if (minHitDist < distanceTemp)
            distanceTemp = minHitDist - 0.02f;

        dist = distanceTemp;
    }

    //设置相机跟随
    public void SetCurrentTarget(Transform target)
    {
        CurrentTarget = target;
    }

    //射线碰撞检测距离
    void RayCastSomeThing()
    {
        if (m_Camera == null)
            return;

        float minHitDist;
        float hitDist1, hitDist2, hitDist3, hitDist4;

        //计算并设置4条射线的位置
        Vector3 corner = m_Camera.ViewportToWorldPoint(new Vector3(0, 0, m_Camera.nearClipPlane));
        hitDist1 = LineHit(corner);

        corner = m_Camera.ViewportToWorldPoint(new Vector3(0, 1, m_Camera.nearClipPlane));
        hitDist2 = LineHit(corner);

        corner = m_Camera.ViewportToWorldPoint(new Vector3(1, 1, m_Camera.nearClipPlane));
        hitDist3 = LineHit(corner);

        corner = m_Camera.ViewportToWorldPoint(new Vector3(1, 0, m_Camera.nearClipPlane));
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
        // Eases back toward distance each frame, so the camera glides out once an obstacle clears,
        // while a new hit snaps it in at once.
        distanceTemp = Mathf.Lerp(distanceTemp, distance, distDamping * Time.deltaTime);

        if (minHitDist < distanceTemp)
            distanceTemp = minHitDist - 0.02f;

        dist = distanceTemp;
    }

    float LineHit(Vector3 corner)
    {
        RaycastHit colliderdHit;
        float hitDist;

        Vector3 lineEnd = CurrentTarget.position;
        Vector3 direction = (CurrentTarget.position - corner).normalized;
        // direction points from the corner to the target, so subtracting it runs the line from the
        // target out through the corner, distMaxLimit long.
        lineEnd -= distMaxLimit * direction;
        UnityEngine.Debug.DrawLine(CurrentTarget.position, lineEnd, Color.blue);
        if (Physics.Linecast(CurrentTarget.position, lineEnd, out colliderdHit,isChackColliders))
            hitDist = Vector3.Distance(CurrentTarget.position, colliderdHit.point);
        else
            hitDist = distance+100;
        return hitDist;
        
    }

    private void OtherUpdate()
    {
        if (shake_intensity > 0)
        {
            // Position jitters inside a sphere of radius shake_intensity around the pose saved by
            // Shake; with decay 0.01 per frame, an intensity of 0.3 lasts about 30 frames.
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;
        }

        if (slowMotionTime > 0)
        {
            // Time.deltaTime is scaled, so at timeScale 0.2 the 0.4 second timer lasts about 2
            // real seconds.
            slowMotionTime -= Time.deltaTime;
            if (slowMotionTime <= 0)
            {
               
                distance -= Time.deltaTime * 10;
                EndSlowMotion();
            }
        }
    }

    //震动
    public void Shake(float intensity)
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = intensity;
        // Decay is per frame, not per second, so how long a shake lasts depends on frame rate.
        shake_decay = 0.01f;
    }

    public void StartSlowMotion(Transform target)
    {
        // Ignored while more than 0.08 seconds of an earlier slow motion remain; a call within the
        // last 0.08 seconds restarts the timer.
        if (slowMotionTime >= 0.08f)
            return;

        CurrentTarget = target;
        // A slow motion that is still running keeps the distance saved before it.
        if (slowMotionTime <= 0)
            dis_for_SlowMotion = distance;
        // Ten units closer, then clamped in LateUpdate: with distMinLimit 10, a distance of 15
        // becomes 5 and then 10.
        distance -= 10;
        slowMotionTime = 0.4f;
        Time.timeScale = 0.2f;
    }

    private void EndSlowMotion()
    {
        // Restores the saved distance, the player car as target and normal time, then places the
        // camera without easing.
        distance = dis_for_SlowMotion;
        CurrentTarget = m_PlayerCar;
        Time.timeScale = 1.0f;
        HardSetPositionRotation();
    }
}
