/*
 * Floating damage number. OnStart must be called to write the minus-signed value. Then each frame
 * the label's alpha follows the curve, the object rises one unit per second and faces the follow
 * camera. It destroys itself once alpha drops below 0.01.
 */
using UnityEngine;

public class UIDropOfBloodPanel : MonoBehaviour 
{	

	public UILabel Label_BloodNumber;
	public uint bloodNumber;
	public Color bothColor;
	public Color deathColor;
	public AnimationCurve curves;
	float time  = 0;

	public void OnStart () {
		Label_BloodNumber.text = "-"+bloodNumber;
		bothColor = Label_BloodNumber.color;
		deathColor = new Color (bothColor.r, bothColor.g, bothColor.b, 0);
	}

	void Update() {
		time += Time.deltaTime;
		// Sampling the curve at 0.8 times elapsed time plays it 1.25 times slower.
		Label_BloodNumber.color = new Color(Label_BloodNumber.color.r,Label_BloodNumber.color.g,Label_BloodNumber.color.b,curves.Evaluate(time * 0.8f));
		transform.Translate (0, 1f * Time.deltaTime,0);

		// Requires MainGame.Instance to be set and to hold a follow camera.
		transform.rotation = MainGame.Instance.followCamera.transform.rotation;

		if (Label_BloodNumber.color.a < 0.01f) {
			Destroy (gameObject);
		}
	}
}
