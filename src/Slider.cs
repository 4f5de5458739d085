using System;
using UnityEngine;

[Serializable]
public class Slider : MonoBehaviour
{
	/// <summary>The car picked in the garage, 1 to 4; 0 while none is.</summary>
	[NonSerialized] public static int car_apply_texture;
}
