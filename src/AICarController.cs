/*
 * Drives an AI car each physics step by planning a NavMesh path to TempTarget, aiming a child
 * probe at the next path corner and turning the probe's angle offset into steer, throttle and
 * brake inputs on the VehicleController. The car moves between two modes. In Random it drives to a
 * spawn point picked by AICarCreateGroup and switches to Initiative when it arrives there. In
 * Initiative it chases target, and the first Initiative run waits out a random delay. A hit from
 * the player car deals damage, adds score and returns the car to Random, while driving happens
 * only after CarStart and while the game is Playing.
 */
using System;
using UnityEngine;
using EVP;

public class AICarController : DriveCar
{
    /// <summary>
    /// Prefab slot assigned by AICarsManager; it identifies this car in the GameUIManager blood and
    /// damage calls.
    /// </summary>
    public int CarIndex;

    public  Transform target;
    public Transform TempTarget;
    public Transform RandomTarget;

    private AICarDriverMode m_AICarDriverMode = AICarDriverMode.Random;
    /// <summary>
    /// Setting the mode always retargets, even when the value is unchanged: Random picks a fresh
    /// spawn point as both RandomTarget and TempTarget, and any other mode points TempTarget at
    /// target.
    /// </summary>
    public AICarDriverMode AiCarDriverMode
    {
        get { return m_AICarDriverMode; }
        set
        {
            m_AICarDriverMode = value;
            if (m_AICarDriverMode == AICarDriverMode.Random)
            {
                getARandomTarget();
            }
            else
            {
                attackPlayerCar();
            }
        }
    }

    public Transform directionProbe;

    /// <summary>
    /// Corners of the last computed path; corner 0 is the car's start point, so index 1 is the next
    /// point to head for.
    /// </summary>
    public Vector3[] corners;

    public NavMeshPath path_NavMeshPath;

    private float maxOffGroundTime = 5.0f;

    /// <summary>
    /// Seconds that playerCollierTime is set to after a player hit; UpdateCollideredCar counts it
    /// back down to zero.
    /// </summary>
    private float holdTime = 2;
    private bool isBegined = false;
    private GameObject m_KGFMapIcon;
    private float playerCollierTime = 0;
    /// <summary>
    /// Filled in Start with the Default and ground layer bits; used only by the backward raycast in
    /// GetCarMovementMode.
    /// </summary>
    private LayerMask reverseLayerMask;

    private float offGroundTime = 0;



    float pathStartDelay = 1.0f;
    private bool isWaitingForPath;
    /// <summary>
    /// When true GetCarMovementMode returns Forward, otherwise Recede; collisions clear it and the
    /// angle and distance checks set it again.
    /// </summary>
    private bool isLockTarget = true;
    private float lostCollideredValue = 0;

    private bool isShowSlowMotion = false;

    /// <summary>
    /// ClearCollisionTime starts this timer and UpdateCollisionToShowBlood ends it after
    /// collisionedTimeToShowBlood seconds, zeroing showBloodValue.
    /// </summary>
    private bool isCollisioned = false;
    private float collisionedTime = 0;
    private float collisionedTimeToShowBlood = 0.5f;
    private float showBloodValue = 0;

    /// <summary>
    /// Until this is called FixedUpdate holds full brake; AICarsManager.SetCarStart calls it for
    /// every car.
    /// </summary>
    public void CarStart()
    {
        isBegined = true;
    }

    /// <summary>
    /// The prefab needs children named DirectionProbe and KGFMapIcon; if the icon is missing,
    /// FindChild yields null and reading .gameObject throws.
    /// </summary>
    public override void Start()
    {
        base.Start();
        reverseLayerMask = 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("ground");
        m_vehicle = GetComponent<VehicleController>();
        m_Rigidbody = GetComponent<Rigidbody>();
        directionProbe = transform.FindChild("DirectionProbe");

        m_KGFMapIcon = transform.FindChild("KGFMapIcon").gameObject;
        path_NavMeshPath = new NavMeshPath();
        bloodValue = maxBloodValue;
        // Only this delay is randomised per car, so cars that go Initiative together still start
        // chasing at different moments.
        pathStartDelay = RandomAValue();
        isWaitingForPath = true;
        getARandomTarget();
    }
    /// <summary>
    /// Returns 1 to 3 because Random.value lies in [0,1]; for example 0.4 gives 0.4*2+1 = 1.8.
    /// </summary>
    float RandomAValue()
    {
        //Random a Value
        return UnityEngine.Random.value * 2f + 1f;
    }

    /// <summary>
    /// Runs every frame regardless of game state or CarStart, unlike the driving code in
    /// FixedUpdate.
    /// </summary>
    void Update()
    {
        UpdateBrakeLight();
        CalculateDamage();
        UpdateSmoke();
        UpdateUndying();

        GetCurrentKineticEnergy();

        UpdateCollideredCar();
        UpdateCollisionToShowBlood();
    }

    void UpdateCollideredCar()
    {
        if (playerCollierTime > 0)
        {
            playerCollierTime -= Time.deltaTime;
            if (playerCollierTime <= 0) { playerCollierTime = 0; }
        }
    }

    void GetCurrentKineticEnergy()
    {
        // Kinetic energy as half mass times speed squared; for example mass 1000 at 10 m/s gives
        // 0.5*1000*100 = 50000.
        currentKineticEnergy = m_Rigidbody.mass * m_Rigidbody.velocity.magnitude * m_Rigidbody.velocity.magnitude*0.5f;
    }

    void GetMoveDirection()
    {
    }

    /// <summary>
    /// Counts wheels touching the "ground" layer; after maxOffGroundTime seconds with none (for
    /// example on its roof) the car is moved to a free spawn point and made undying.
    /// </summary>
    void CalculateDamage()
    {
        if (bloodValue<=0) { return; }
        int groundedWheels = 0;
        foreach (var wData in m_vehicle.wheelData)
        {
            WheelHit hit;
            // Only a ground hit on the ground layer counts, so wheels resting on another car or a
            // prop leave the car counted as off the ground.
            if (wData.collider.isGrounded && wData.collider.isGrounded
                && wData.collider.GetGroundHit(out hit) && hit.collider.gameObject.layer == LayerMask.NameToLayer("ground"))
            {
                groundedWheels++;
            }
        }
        if (groundedWheels > 0)
        {
            offGroundTime = 0;
        }
        else
        {
            offGroundTime += Time.deltaTime;
            if (offGroundTime >= maxOffGroundTime)
            {
                // Resetting the timer here stops the recovery from firing again on the next frame.
                offGroundTime = 0;
                MainGame.Instance.ResetAICarPosition(transform);
                Undying();
            }
        }
    }

    bool IsHaveBlood()
    {
        if (bloodValue<=0) { return false; }
        return true;
    }

    /// <summary>
    /// A car that is not started, has no blood, or is outside the Playing state gets WaitMove,
    /// which means full brake and no steer.
    /// </summary>
    void FixedUpdate()
    {
        if (GameSystem.m_GameState == GameState.Playing)
        {
            if (isBegined)
            {
                if (IsHaveBlood())
                {
                    // An Initiative car with a target waits out pathStartDelay with the inputs
                    // released before following the path.
                    if (AiCarDriverMode == AICarDriverMode.Initiative && TempTarget!=null)
                    {
                        if (IsGetPath())
                        {
                            GetPath();
                            UpdateMoveDirection();
                        }
                        else
                        {
                            CarStop();
                        }
                    }
                    else
                    {
                        // Follows its path every step; RandomUpdate then checks whether the random
                        // spawn point has been reached.
                        GetPath();
                        UpdateMoveDirection();
                        RandomUpdate();
                    }
                }
                else
                {
                    WaitMove();
                }
            }
            else
            {
                WaitMove();
            }
        }
        else
        {
            WaitMove();
        }
    }

    /// <summary>
    /// Inputs are derived from the probe offset. A throttle that opposes the current motion is
    /// swapped for full brake until the speed passes ±1, so asking for Forward at speed -3 gives
    /// throttle 0 and brake 1.
    /// </summary>
    void UpdateMoveDirection()
    {
        float steerInput = 0;
        float throttleInput = 0;
        float brakeInput = 0;
        float angle = GetAngleForDirection();

        CarMovementMode carMovementMode = GetCarMovementMode(angle);
        
        steerInput = steerAngleCount(angle);

        switch (carMovementMode)
        {
            case CarMovementMode.Forward:
                throttleInput = 1;
                break;
            case CarMovementMode.Recede:
                // When reversing the steer is mirrored, so the rear turns toward the path corner.
                steerInput = -steerInput;
                throttleInput = -1;
                break;
            default:
                break;
        }


        GetMoveDirection();
        
        // Called from FixedUpdate, so Time.deltaTime is the fixed step; with a 0.02 s step the
        // steer moves at most 0.02 per step, taking 50 steps to go from 0 to 1.
        m_vehicle.steerInput = Mathf.MoveTowardsAngle(m_vehicle.steerInput, steerInput, Time.deltaTime);
        if (throttleInput > 0)
        {
            if (m_vehicle.speed < -1.0f)
            {
                m_vehicle.throttleInput = 0;
                m_vehicle.brakeInput = 1;
            }
            else
            {
                m_vehicle.throttleInput = throttleInput;
                m_vehicle.brakeInput = brakeInput;
            }
        }
        else if (throttleInput < 0)
        {
            if (m_vehicle.speed < 1.0f)
            {
                m_vehicle.throttleInput = throttleInput;
                m_vehicle.brakeInput = brakeInput;
            }
            else
            {
                m_vehicle.throttleInput = 0;
                m_vehicle.brakeInput = 1;
            }
        }
        else
        {
            m_vehicle.throttleInput = throttleInput;
            m_vehicle.brakeInput = brakeInput;
        }
    }

    void RayDetection()
    {
    }

    void WaitMove()
    {
        m_vehicle.steerInput = 0;
        m_vehicle.throttleInput = 0;
        m_vehicle.brakeInput = 1;
    }

    void CarIsDead()
    {
       
        m_vehicle.steerInput = 0;
        m_vehicle.throttleInput = 0;
        m_vehicle.brakeInput = 0;
    }
    /// <summary>
    /// Unlike WaitMove, this leaves the brake off, so the car coasts.
    /// </summary>
    void CarStop()
    {
        m_vehicle.steerInput = 0;
        m_vehicle.throttleInput = 0;
        m_vehicle.brakeInput = 0;
    }

    float GetAngleForDirection()
    {
        return MathTools.CalcDirectionOffset(transform.forward, directionProbe.forward);
    }

    /// <summary>
    /// Clamps angle to ±maxSteerAngle and divides by it, giving an input in [-1,1]; with
    /// maxSteerAngle 30, an angle of 15 gives 0.5 and -45 gives -1.
    /// </summary>
    float steerAngleCount(float angle)
    {
        float result = 0;
        if (Mathf.Abs(angle)<m_vehicle.maxSteerAngle)
        {
            result = angle;
        }
        else
        {
            if (angle<0)
            {
               result = -m_vehicle.maxSteerAngle;
            }
            else
            {
                result = m_vehicle.maxSteerAngle;
            }
        }
        result /= m_vehicle.maxSteerAngle;
        return result;
    }

    /// <summary>
    /// Returns false while the start delay counts down, including the step in which it runs out.
    /// After that it always returns true, because isWaitingForPath is set only in Start.
    /// </summary>
    bool IsGetPath()
    {
        bool result = true;
        if (isWaitingForPath)
        {
            pathStartDelay -= Time.deltaTime;
            if (pathStartDelay <= 0)
            {
                pathStartDelay = 0;
                isWaitingForPath = false;
            }
            result = false;
        }
        return result;
    }

    /// <summary>
    /// The whole path is recomputed every physics step, and area mask -1 allows every NavMesh area.
    /// The probe is re-aimed only for a complete path with a next corner; otherwise it keeps its
    /// last direction.
    /// </summary>
    void GetPath()
    {
        NavMesh.CalculatePath(transform.position, TempTarget.position, -1, path_NavMeshPath);
        if (path_NavMeshPath != null)
        {
            corners = path_NavMeshPath.corners;
            DrawLine(corners);
        }
        if (path_NavMeshPath.status == NavMeshPathStatus.PathComplete && corners.Length > 1)
        {
            directionProbe.LookAt(corners[1]);
            Debug.DrawRay(directionProbe.position, directionProbe.forward * 10, Color.green);
        }
        
    }

    /// <summary>
    /// Reads corners[1], so the caller must first check that corners.Length is over 1.
    /// </summary>
    float GetDistance()
    {
        return Vector3.Distance(transform.position, corners[1]);
    }

    private void DrawLine(Vector3[] _paths)
    {
        for (int i = 0; i < _paths.Length-1; i++)
        {
            Debug.DrawLine(_paths[i], _paths[i+1],Color.red);
        }
    }


    float getCurrentSpeed()
    {
        return m_vehicle.speed;
    }

    /// <summary>
    /// The returned mode depends only on isLockTarget. With an offset under 60, it is set when the
    /// next corner is more than 10 away. At 60 or more, it is set when the 100-unit backward ray
    /// hits a non-player collider less than 5 behind. In every other case the old value stands, so
    /// after a collision clears it the car keeps reversing.
    /// </summary>
    public CarMovementMode GetCarMovementMode(float angle)
    {
        CarMovementMode carMovementMode = CarMovementMode.Forward;
        float angleLimit = 60;
        if (Mathf.Abs(angle)< angleLimit)
        {
            if (corners.Length > 1 && GetDistance()>10)
            {
                isLockTarget = true;
            }
        }
        else
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.forward, out hit, 100,reverseLayerMask))
            {
                if (hit.collider.gameObject.layer != LayerMask.NameToLayer("PlayerCar"))
                {
                    if (hit.distance < 5)
                    {
                        isLockTarget = true;
                    }
                    else
                    {
                        carMovementMode = CarMovementMode.Recede;
                    }
                }
                else
                {
                    carMovementMode = CarMovementMode.Recede;
                }


            }
        }

        if (isLockTarget) { carMovementMode = CarMovementMode.Forward; }
        else { carMovementMode = CarMovementMode.Recede; }

        return carMovementMode;
    }

    public override void NoBloodValue()
    {
        base.NoBloodValue();
        // The map icon goes away as soon as the blood runs out.
        GameObject.Destroy(m_KGFMapIcon);

        if (!isShowSlowMotion)
        {
            isShowSlowMotion = true;
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Dead or undying cars skip all handling, including the vehicle's own CollisionEnter
        // below.
        if (bloodValue <= 0) { return; }
        if (isUndying) { return; }
        // Only the first contact's collider decides the other object's layer.
        if (collision.contacts[0].otherCollider.gameObject.layer != LayerMask.NameToLayer("Ignore Collision"))
        {
            if (collision.contacts[0].otherCollider.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))//if ai car is touched player car
            {
                ClearCollisionTime();

                bool noBlood = false;
                float realDamage = damageByPosition(collision, out noBlood);
                GameUIManager.instance.OnNPCDropBlood(CarIndex, realDamage);

                // Damage bands raise the score; for example 40 damage gives 40*1.2 = 48 and adds
                // 480 points, while damage of 0 or less adds nothing.
                float times = 0;
                if (0 < realDamage && realDamage <= 9)
                {
                    times = realDamage;
                }
                else if (9 < realDamage && realDamage <= 29)
                {
                    times = realDamage * 1.1f;
                }
                else if (29 < realDamage && realDamage <= 49)
                {
                    times = realDamage * 1.2f;
                }
                else if (49 < realDamage && realDamage <= 79)
                {
                    times = realDamage * 1.5f;
                }
                else if (79 < realDamage && realDamage <= 99)
                {
                    times = realDamage * 2;
                }
                else if (realDamage > 99)
                {
                    times = realDamage * 3;
                }

                GameUIManager.instance.OnAddGameScore((uint)(times * 10));
                playerCollierTime = holdTime;

                if (noBlood)
                {
                    followCamera.StartSlowMotion(transform);
                    MainGame.Instance.DestroyedAICarNumber++;

                }
                // Both branches pick a new random spawn target, because leaving Initiative through
                // the setter calls getARandomTarget itself.
                if (AiCarDriverMode == AICarDriverMode.Initiative)
                {
                    AiCarDriverMode = AICarDriverMode.Random;
                }
                else
                {
                    getARandomTarget();
                }
            }
            // Any collision not on Ignore Collision, not only one with the player, clears the
            // lock, so the car reverses until GetCarMovementMode locks it again.
            isLockTarget = false;
        }
        m_vehicle.CollisionEnter(collision);
    }

    public void  OnCollisionStay(Collision collision)
    {
        // Keeps the lock cleared for as long as the player car stays in contact.
        if (collision.contacts[0].otherCollider.gameObject.layer == LayerMask.NameToLayer("PlayerCar"))
        {
            isLockTarget = false;
        }
    }


    void ClearCollisionTime()
    {
        isCollisioned = true;
        collisionedTime = 0;
    }

    void UpdateCollisionToShowBlood()
    {
        if (isCollisioned)
        {
            collisionedTime += Time.deltaTime;
            if (collisionedTime>= collisionedTimeToShowBlood)
            {
                isCollisioned = false;
                showBloodValue = 0;
            }
        }
    }

    /// <summary>
    /// Coming within 1 unit of the random point switches to Initiative, whose setter aims
    /// TempTarget at target.
    /// </summary>
    void RandomUpdate()
    {
        float distance = Vector3.Distance(transform.position, RandomTarget.position);
        if (distance < 1)
        {
            AiCarDriverMode = AICarDriverMode.Initiative;
        }
    }

    public void getARandomTarget()
    {
        // Requests a single point, which is free if any spawn point is free.
        RandomTarget = MainGame.Instance.AiCarCreateGroup.GetCreatePositionList(1)[0];
        TempTarget = RandomTarget;
    }
    public void attackPlayerCar()
    {
        TempTarget = target;
    }
}
