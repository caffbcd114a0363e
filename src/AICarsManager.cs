/*
 * Creates and tracks the AI cars of a round and answers questions about them. The constructor
 * loads ten car prefabs from Resources. CreateAICars spawns one car per spawn point of the round,
 * each with a different prefab, the player as target and its blood taken from the round's list.
 * The other methods start the cars, stop their engines, pick a living car to hunt the player at
 * intervals, find the nearest car, report whether all are dead, and pause or resume audio.
 * CreateAICars must run before any method that reads AICars or m_AICarControllers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVP;

public class AICarsManager {

    public Transform[] AICars;

    public Transform PlayerCar;

    public  AICarController[] m_AICarControllers;

    private AICarCreateGroup m_AICarCreateGroup;
    private GameSceneInfo sceneInfo;

    private LoadObject[] carLoad;

    ArrayList carArray;

    private Transform m_Arrow;
    private bool showArrow;


    public AICarsManager(AICarCreateGroup aiCarCreateGroup, GameSceneInfo info, GameObject playerCar)
    {
        m_AICarCreateGroup = aiCarCreateGroup;
        sceneInfo = info;
        PlayerCar = playerCar.transform;
        // Each entry's Index equals its slot and later becomes the car's CarIndex for the UI
        // calls.
        carLoad = new LoadObject[10];

        carLoad[0] = new LoadObject();
        carLoad[0].Index = 0;
        carLoad[0].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 1_01");

        carLoad[1] = new LoadObject();
        carLoad[1].Index = 1;
        carLoad[1].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 1_02");

        carLoad[2] = new LoadObject();
        carLoad[2].Index = 2;
        carLoad[2].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 1_03");

        carLoad[3] = new LoadObject();
        carLoad[3].Index = 3;
        carLoad[3].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 2_01");

        carLoad[4] = new LoadObject();
        carLoad[4].Index = 4;
        carLoad[4].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 2_02");

        carLoad[5] = new LoadObject();
        carLoad[5].Index = 5;
        carLoad[5].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 2_03");

        carLoad[6] = new LoadObject();
        carLoad[6].Index = 6;
        carLoad[6].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 3_01");

        carLoad[7] = new LoadObject();
        carLoad[7].Index = 7;
        carLoad[7].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 3_02");

        carLoad[8] = new LoadObject();
        carLoad[8].Index = 8;
        carLoad[8].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 3_03");

        carLoad[9] = new LoadObject();
        carLoad[9].Index = 9;
        carLoad[9].Obj = Resources.Load("Prefabs/PlayerCar/PlayerCar New 4_01");
    }

    public void CreateAICars(int roundNumber)
    {
        Transform[] positions = null;
        RoundInfo roundInfo = null;
        // Rounds 0 to 9 read RoundInfoList at that index, and every later round reuses
        // Roundinfo11.
        if (roundNumber<=9)
        {
            roundInfo = sceneInfo.RoundInfoList[roundNumber];
        }
        else
        {
            roundInfo = sceneInfo.Roundinfo11;
        }
        roundInfo.InitWithRoundNumber(roundNumber);

        // Rounds below 3 take the first spawn points in child order; later rounds pick points at
        // random, preferring free ones.
        if (roundNumber < 3)
        {
            positions = m_AICarCreateGroup.GetHardCreatePositionList(roundInfo.AiCarNumber);
        }
        else
        {
            positions = m_AICarCreateGroup.GetCreatePositionList(roundInfo.AiCarNumber);
        }

        AICars = new Transform[roundInfo.AiCarNumber];
        m_AICarControllers = new AICarController[roundInfo.AiCarNumber];

        // A fresh copy is made each round and each pick is removed from it, so cars in a round
        // never share a prefab and a round holds at most ten cars.
        carArray = new ArrayList(carLoad);

        int[] bloodList = roundInfo.GetBloodList();

        // bloodList needs at least as many entries as there are positions.
        for (int i = 0; i < positions.Length; i++)
        {
            // The upper bound is exclusive, so every entry left can be picked.
            int index = UnityEngine.Random.Range(0, carArray.Count);
            LoadObject car = (LoadObject)carArray[index];
            carArray.RemoveAt(index); 

            GameObject newCar = GameObject.Instantiate(car.Obj, positions[i].position, positions[i].rotation) as GameObject;

            AICars[i]= newCar.transform;
            // The car faces the creation point, and then the pitch is zeroed so it does not tilt
            // toward that point.
            newCar.transform.LookAt(MainGame.Instance.CreateCarPosition);
            newCar.transform.rotation = Quaternion.Euler(0, newCar.transform.rotation.eulerAngles.y, newCar.transform.rotation.eulerAngles.z);

            m_AICarControllers[i] = AICars[i].GetComponent<AICarController>();
            m_AICarControllers[i].target = PlayerCar;
            m_AICarControllers[i].SetMaxBlood(bloodList[i]);
            m_AICarControllers[i].CarIndex = car.Index;
            GameUIManager.instance.OnNPCInitBlood(m_AICarControllers[i].CarIndex, m_AICarControllers[i].maxBloodValue);
            ParticleManager.CreateAICarShadown(m_AICarControllers[i].transform.FindChild("Shadow"));
        }
    }

    public void ResetAICarPosition(Transform aiCar)
    {
        Transform[] positions = m_AICarCreateGroup.GetCreatePositionList(1);
        aiCar.position = positions[0].position;
        aiCar.rotation = positions[0].rotation;
    }

    public void SetCarStart()
    {
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            m_AICarControllers[i].CarStart();
        }
    }

    int callCount = 0;
    /// <summary>
    /// GetAAiCarToMovePlayer acts only on every 30th call: calls 1 to 29 return at once, and call
    /// 30 resets the count and makes the choice.
    /// </summary>
    int callsPerChoice = 30;

    public void UpdateAiCarTarget()
    {
        GetAAiCarToMovePlayer();
    }

    void GetAAiCarToMovePlayer()
    {
        callCount++;
        if (callCount >= callsPerChoice)
        {
            callCount = 0;
        }
        else
        {
            return;
        }

        ArrayList livingCars = new ArrayList();
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            if (m_AICarControllers[i].bloodValue > 0)
            {
                livingCars.Add(m_AICarControllers[i]);
            }
        }
        if (livingCars.Count <= 0)
        {
            return;
        }

        // Only one hunter at a time: while any living car is in Initiative, no new one is chosen.
        for (int i = 0; i < livingCars.Count; i++)
        {
            AICarController aiCar = (AICarController)livingCars[i];
            if (aiCar.AiCarDriverMode == AICarDriverMode.Initiative)
            {
                return;
            }
        }

        int index = UnityEngine.Random.Range(0, livingCars.Count);
        AICarController hunter = (AICarController)livingCars[index];
        // The setter points this car's TempTarget at the player.
        hunter.AiCarDriverMode = AICarDriverMode.Initiative;
    }


    public void InitAllCars()
    {
    }

    /// <summary>
    /// get a min distance to player's car
    /// </summary>
    public AICarController GetMinDistanceCarInfo(out float n_distance)
    {
        // Dead cars are included; with no cars it returns null and the distance stays
        // PositiveInfinity.
        float minDistance = float.PositiveInfinity;
        AICarController nearestCar = null;
        foreach (AICarController item in m_AICarControllers)
        {
            float distance = Vector3.Distance(PlayerCar.position, item.transform.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                nearestCar = item;
            }
        }
        n_distance = minDistance;
        return nearestCar;
    }

    /// <summary>
    /// ai cars had no bloodvalue == .true,else == .false
    /// </summary>
    public bool ComputeGameComplete()
    {
        // Also returns true for a round with no cars.
        bool result = true;
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            if (m_AICarControllers[i].bloodValue>0)
            {
                result = false;
            }
        }
        return result;
    }

    public void PauseSound()
    {
        VehicleAudio vehicleAudio = PlayerCar.GetComponent<VehicleAudio>();
        if (vehicleAudio) { vehicleAudio.Pause(); }

        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            vehicleAudio = m_AICarControllers[i].GetComponent<VehicleAudio>();
            if (vehicleAudio) { vehicleAudio.Pause(); }
        }
    }

    public void ContinueSound()
    {
        VehicleAudio vehicleAudio = PlayerCar.GetComponent<VehicleAudio>();
        if (vehicleAudio) { vehicleAudio.Continue(); }

        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            // The Unity bool test skips controllers whose cars have already been destroyed.
            if (m_AICarControllers[i])
            {
                vehicleAudio = m_AICarControllers[i].GetComponent<VehicleAudio>();
                if (vehicleAudio) { vehicleAudio.Continue(); }
            }
        }
    }

    void SetAllCarTarget()
    {
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            m_AICarControllers[i].target = PlayerCar;
        }
    }

    /// <summary>
    /// The arrays keep their entries, but the Unity bool test on them reads false once the objects
    /// are destroyed.
    /// </summary>
    public void ClearAllCars()
    {
        Debug.Log("ClearAllCars ~~~~!!");
        for (int i = 0; i < AICars.Length; i++)
        {
            if (AICars[i])
            {
                GameObject.Destroy(AICars[i].gameObject);
            }
        }
    }

    public void SetAllCarEndEngine()
    {
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            m_AICarControllers[i].EndEngine();
        }
    }

    public int getEnableCarNum()  {
        int num = 0;

        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            if (m_AICarControllers[i].bloodValue > 0)
            {
                num++;
            }
        }

        return num;
    }
}
