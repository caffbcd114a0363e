/*
 * Loads prefabs from Resources, instantiates them and sets up each new copy: sparks placed at a
 * position, a blood-drop UI panel showing a number, an explosion whose sound depends on the saved
 * setting, and a shadow projector given a target transform. No spawned object is kept or returned.
 */
using UnityEngine;

public class ParticleManager
{
	public ParticleManager()
	{
	}

	public static void CreateParks(Vector3 position, int emissionRate)
	{
		GameObject spawned = GameObject.Instantiate(Resources.Load("Prefabs/Particles/Sparks_4", typeof(GameObject))) as GameObject ;
		spawned.transform.position = position;
	}

	public static void CreateChip(Vector3 position, int emissionRate)
	{
		GameObject spawned = GameObject.Instantiate(Resources.Load("Prefabs/Particles/Sparks", typeof(GameObject))) as GameObject ;
		spawned.transform.position = position;
	}

	public static void ShowDropBlood(Vector3 position, uint blood)
	{
		GameObject spawned = GameObject.Instantiate(Resources.Load("Prefabs/InGameUI/UIDropOfBloodPanel", typeof(GameObject))) as GameObject ;
		spawned.transform.position = position;
		UIDropOfBloodPanel dropBlood = spawned.GetComponent<UIDropOfBloodPanel>();
		// The number is assigned before OnStart is called, so OnStart already sees the given
		// value.
		dropBlood.bloodNumber = blood;
		dropBlood.OnStart();
	}

	public static void CreateExplosion(Vector3 position)
	{
		GameObject spawned = GameObject.Instantiate(Resources.Load("Prefabs/Particles/Explosion", typeof(GameObject))) as GameObject ;
		spawned.transform.position = position;
		// The clip plays only while the saved sound flag is on, from an AudioSource added to the
		// spawned explosion object.
		if(GameSave.instance.sound)
		{
			AudioSource audio = spawned.AddComponent<AudioSource>();
			audio.clip = Resources.Load("Audio/Sound/Explosion", typeof(AudioClip)) as AudioClip;
			audio.volume = 0.5f;
			audio.Play();
		}
	}

	public static void CreateAICarShadown(Transform target)
	{
		GameObject spawned = GameObject.Instantiate(Resources.Load("Prefabs/AICars/CarShadowProjector", typeof(GameObject))) as GameObject ;
		AICarShadow aiCarShadow = spawned.GetComponent<AICarShadow>();
		// No position is set here; the projector is only linked to the target through
		// lookAtTarget.
		aiCarShadow.lookAtTarget = target;
	}
}
