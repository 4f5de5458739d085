using System;
using UnityEngine;

[Serializable]
public class LevelSelectionManager : MonoBehaviour
{
	/// <summary>The sound setting, on until the menu turns it off.</summary>
	[NonSerialized] public static bool sound = true;
}
