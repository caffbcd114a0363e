using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVP;

/// <summary>
/// Creates the computer cars for each round, picks which one hunts the player, and pauses and
/// clears them.
/// </summary>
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


    public AICarsManager(AICarCreateGroup aiCarCreateGroup, GameSceneInfo info, GameObject nPlayerCar)
    {
        m_AICarCreateGroup = aiCarCreateGroup;
        sceneInfo = info;
        PlayerCar = nPlayerCar.transform;
        // Ten car prefabs; CarIndex later identifies each car in the UI.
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
        Transform[] _arrayList = null;
        RoundInfo m_RoundInfo = null;
        // Rounds 0 to 9 use their own entry; any later round shares Roundinfo11.
        if (roundNumber<=9)
        {
            m_RoundInfo = sceneInfo.RoundInfoList[roundNumber];
        }
        else
        {
            m_RoundInfo = sceneInfo.Roundinfo11;
        }
        m_RoundInfo.InitWithRoundNumber(roundNumber);

        // Rounds below 3 use fixed spawn points in child order; later rounds use random free ones.
        if (roundNumber < 3)
        {
            _arrayList = m_AICarCreateGroup.GetHardCreatePositionList(m_RoundInfo.AiCarNumber);
        }
        else
        {
            _arrayList = m_AICarCreateGroup.GetCreatePositionList(m_RoundInfo.AiCarNumber);
        }

        AICars = new Transform[m_RoundInfo.AiCarNumber];
        m_AICarControllers = new AICarController[m_RoundInfo.AiCarNumber];

        carArray = new ArrayList(carLoad);

        int[] bloodList = m_RoundInfo.GetBloodList();

        for (int i = 0; i < _arrayList.Length; i++)
        {
            // The upper bound is exclusive, so every entry left can be picked.
            int index = UnityEngine.Random.Range(0, carArray.Count);
            LoadObject car = (LoadObject)carArray[index];
            carArray.RemoveAt(index); 

            GameObject newCar = GameObject.Instantiate(car.Obj, _arrayList[i].position, _arrayList[i].rotation) as GameObject;

            AICars[i]= newCar.transform;
            newCar.transform.LookAt(MainGame.Instance.CreateCarPosition);
            // Keeps only yaw and roll after facing the creation point, so the car does not spawn
            // pitched.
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
        Transform[] _arrayList = m_AICarCreateGroup.GetCreatePositionList(1);
        aiCar.position = _arrayList[0].position;
        aiCar.rotation = _arrayList[0].rotation;
    }

    public void SetCarStart()
    {
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            m_AICarControllers[i].CarStart();
        }
    }

    int temp = 0;
    int maxTemp = 30;

    public void UpdateAiCarTarget()
    {
        GetAAiCarToMovePlayer();
    }

    /// <summary>
    /// Runs the choice only on every 30th call. At most one living car hunts at a time: none is
    /// picked while one is already in Initiative mode.
    /// </summary>
    void GetAAiCarToMovePlayer()
    {
        temp++;
        if (temp >= maxTemp)
        {
            temp = 0;
        }
        else
        {
            return;
        }

        ArrayList tempAiCarControllerList = new ArrayList();
        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            if (m_AICarControllers[i].bloodValue > 0)
            {
                tempAiCarControllerList.Add(m_AICarControllers[i]);
            }
        }
        if (tempAiCarControllerList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < tempAiCarControllerList.Count; i++)
        {
            AICarController aiCar = (AICarController)tempAiCarControllerList[i];
            if (aiCar.AiCarDriverMode == AICarDriverMode.Initiative)
            {
                return;
            }
        }

        int index = UnityEngine.Random.Range(0, tempAiCarControllerList.Count);
        AICarController m_AICarController = (AICarController)tempAiCarControllerList[index];
        m_AICarController.AiCarDriverMode = AICarDriverMode.Initiative;
    }


    public void InitAllCars()
    {
    }

    /// <summary>
    /// get a min distance to player's car
    /// </summary>
    public AICarController GetMinDistanceCarInfo(out float n_distance)
    {
        float minDistance = float.PositiveInfinity;
        AICarController tempCarController = null;
        foreach (AICarController item in m_AICarControllers)
        {
            float distance = Vector3.Distance(PlayerCar.position, item.transform.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                tempCarController = item;
            }
        }
        n_distance = minDistance;
        return tempCarController;
    }

    /// <summary>
    /// ai cars had no bloodvalue == .true,else == .false
    /// </summary>
    public bool ComputeGameComplete()
    {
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
        VehicleAudio temp = PlayerCar.GetComponent<VehicleAudio>();
        if (temp) { temp.Pause(); }

        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            temp = m_AICarControllers[i].GetComponent<VehicleAudio>();
            if (temp) { temp.Pause(); }
        }
    }

    public void ContinueSound()
    {
        VehicleAudio temp = PlayerCar.GetComponent<VehicleAudio>();
        if (temp) { temp.Continue(); }

        for (int i = 0; i < m_AICarControllers.Length; i++)
        {
            if (m_AICarControllers[i])
            {
                temp = m_AICarControllers[i].GetComponent<VehicleAudio>();
                if (temp) { temp.Continue(); }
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

    /// <summary>
    /// Counts cars that still have health.
    /// </summary>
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
