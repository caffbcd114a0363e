/*
 * Collects the spawn points placed as children of this object and hands out their transforms,
 * either at random or in child order. Awake caches each child's AICarCreatePosition and hides its
 * Renderer, so every child needs both components, and the list is fixed after Awake. Both getters
 * log an error and return null when more points are asked for than exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AICarCreateGroup : MonoBehaviour
{

    public AICarCreatePosition[] m_AICarCreatePositionList;

    private void Awake()
    {
        int childCount = transform.childCount;
        m_AICarCreatePositionList = new AICarCreatePosition[childCount];
        for (int i = 0; i < m_AICarCreatePositionList.Length; i++)
        {
            m_AICarCreatePositionList[i] = transform.GetChild(i).GetComponent<AICarCreatePosition>();
            transform.GetChild(i).GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Picks length distinct spawn points at random among those with nothing inside. With fewer
    /// free points than length, the rest are picked among all points.
    /// </summary>
    public Transform[] GetCreatePositionList(int length)
    {
        if (length > m_AICarCreatePositionList.Length)
        {
            Debug.LogError("没有那么多的生成点，可以选择添加生成点个数或者减少生成的汽车个数！");
            return null;
        }
        else
        {
            Transform[] positions = new Transform[length];
            // Holds the points whose IsHaveSomething check found nothing at the moment of this
            // call.
            ArrayList freePositions = new ArrayList();

            for (int j = 0; j < m_AICarCreatePositionList.Length; j++)
            {
                if (!m_AICarCreatePositionList[j].IsHaveSomething())
                {
                    freePositions.Add(m_AICarCreatePositionList[j]);
                }
            }


            for (int i = 0; i < length; i++)
            {
                // Once the free points run out, the pool is refilled with every point, so a point
                // picked earlier can be picked again.
                if (freePositions.Count == 0)
                    freePositions.AddRange(m_AICarCreatePositionList);
                int randomValue = UnityEngine.Random.Range(0, freePositions.Count);
                AICarCreatePosition position = freePositions[randomValue] as AICarCreatePosition;
                positions[i] = position.transform;
                // Removing the pick keeps the same pool from giving the same point twice.
                freePositions.Remove(position);
            }
            return positions;
        }
    }

    /// <summary>
    /// Returns the first length children in hierarchy order, whether or not they are occupied.
    /// </summary>
    public Transform[] GetHardCreatePositionList(int length)
    {
        if (length > m_AICarCreatePositionList.Length)
        {
            Debug.LogError("没有那么多的生成点，可以选择添加生成点个数或者减少生成的汽车个数！");
            return null;
        }
        else
        {
            Transform[] positions = new Transform[length];

            for (int i = 0; i < length; i++)
            {
                positions[i] = m_AICarCreatePositionList[i].transform;
            }
            return positions;
        }
    }

}
