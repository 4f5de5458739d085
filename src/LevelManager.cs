/*
 * Declares only a static level number, which keeps its value across scene loads because loading a
 * scene does not reset statics.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour
{
	[NonSerialized] public static int current_level;
}
