using UnityEngine;

/// <summary>
/// Flashes the showroom lights: even and odd indices are always in opposite states and swap every
/// changeTime seconds.
/// </summary>
public class CarStage : MonoBehaviour {

	public Material lightOn;

	public Material lightOff;

	public Transform[] Lights;

	float elapsed = 0;

	float changeTime = 0.5f;

	bool onLight = true;
	
	// Use this for initialization
	void Start () {
	 	for (int i = 0; i < Lights.Length; i++)
	 	{
	 		// The start pattern is even lights on and odd lights off, which matches onLight =
	 		// true, so the first swap turns them.
	 		if (i % 2 == 0)
	 		{
	 			SetLight(Lights[i],true);
	 		}
	 		else
	 		{
	 			SetLight(Lights[i],false);
	 		}
	 	}
     }
	
	// Update is called once per frame
	void Update () {
        elapsed += Time.deltaTime;
        if (elapsed >= changeTime)
        {
            // The timer resets to zero instead of subtracting changeTime, so any overshoot past
            // 0.5 s is dropped.
            elapsed = 0;
            onLight = !onLight;
            for (int i = 0; i < Lights.Length; i++)
            {
                if (i % 2 == 0)
                {
                    SetLight(Lights[i], onLight);
                }
                else
                {
                    SetLight(Lights[i], !onLight);
                }
            }
        }

	}

    /// <summary>
    /// Each light needs a Renderer on itself and on its first two children; all three get the same
    /// material.
    /// </summary>
    public void SetLight(Transform _light, bool _on)
    {
        if (_on)
        {
            _light.GetComponent<Renderer>().material = lightOn;
            _light.GetChild(0).GetComponent<Renderer>().material = lightOn;
            _light.GetChild(1).GetComponent<Renderer>().material = lightOn;
        }
        else
        {
            _light.GetComponent<Renderer>().material = lightOff;
            _light.GetChild(0).GetComponent<Renderer>().material = lightOff;
            _light.GetChild(1).GetComponent<Renderer>().material = lightOff;
        }
    }
}
