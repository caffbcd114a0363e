/*
 * Holds one round's AI car count and a health pool to share out among those cars.
 * InitWithRoundNumber must run before the pool is split, because it fills both totals.
 */
using UnityEngine;

/// <summary>
/// 回合信息
/// </summary>
public class RoundInfo{
	private int aiCarNumber;//AICar数量
	private int allBloodValue;//血量总和
	private int currentBloodValue;//初始化之后AICar的平均血量(测试接口)

	public RoundInfo(int carNumber)
	{
		this.aiCarNumber = carNumber;
	}

	public int AiCarNumber{
		get{ return aiCarNumber; }
		set{ this.aiCarNumber = value;}
	}

	public int AllBloodValue{
		get{ return this.allBloodValue; }
		set{ this.allBloodValue = value; }
	}

	//根据回合初始化AICar的参数
	public void InitWithRoundNumber(int roundNumber){
		// The per-car base is truncated to int before it is multiplied by the car count; e.g.
		// round 0 with three cars gives 80·3 = 240.
		this.allBloodValue = (int)(80 * (1 + 0.15f * roundNumber)) * this.aiCarNumber;
		this.currentBloodValue = this.allBloodValue;
	}

	//获取一个随机血量
	public int GetRandomBloodValue(){
		//每叫车分配到的血量随机
		return Random.Range (this.allBloodValue / (this.aiCarNumber * 2), this.allBloodValue / this.aiCarNumber );
	}

	/// <summary>
	/// Every car but the last gets a random draw and the last takes the remainder, so the list sums
	/// to the pool; e.g. 240 with draws of 70 and 60 leaves 110. Each draw is below the average, so
	/// the last car gets at least the average. The pool ends at zero, so a fresh
	/// InitWithRoundNumber must come before another call.
	/// </summary>
	public int[] GetBloodList(){
		int[] bloodList = new int[this.aiCarNumber];
		for (int index = 0; index < this.aiCarNumber; index++) {
			int carBlood = 0;
			if(index == this.aiCarNumber - 1){
				carBlood = currentBloodValue;
			}else{
				carBlood = GetRandomBloodValue();
			}
			this.currentBloodValue -= carBlood;
			bloodList[index] = carBlood;
		}
		return bloodList;
	}
}
