using System;
using UnityEngine;

/// <summary>
/// Counts the level's time down while active and sets timeup when it has run out.
/// </summary>
[Serializable]
public class Timer : MonoBehaviour
{
	public float level_time = 60;
	[NonSerialized] public static bool timeup;
	
	public virtual void Start()
	{
		// Statics outlive a scene, so the last level's time-up is cleared.
		timeup = false;
	}
	
	public virtual void Update()
	{
		level_time -= Time.deltaTime;
		if (level_time <= 0)
			timeup = true;
	}
}
