/*
 * Holds steer, throttle and brake values; one script writes them and another reads them, and the
 * setters store each value as given without clamping.
 */
using UnityEngine;

/// <summary>
/// 游戏需要外部指定的参数
/// </summary>
public class GameInput {

	protected float steerInput;

	public float BrakeInput
	{
		get{
			return brakeInput;
		}
		set {
			brakeInput = value;
		}
	}

	protected float throlleInput;

	protected float brakeInput;

	public float SteerInput
	{
		get{
			return steerInput;
		}
		set {
			steerInput = value;
		}
	}

	public float ThrolleInput
	{
		get{
			return throlleInput;
		}
		set {
			throlleInput = value;
		}
	}

}
