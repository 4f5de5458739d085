using System;
using UnityEngine;

/// <summary>
/// The camera button: switches between the outside view and the driver's view. The mirror frame
/// and the car's back camera are shown only in the driver's view.
/// </summary>
[Serializable]
public class Change_camera : MonoBehaviour
{
	public GameObject outsideCamera;
	public GameObject driverCamera;
	public GameObject mirrorFrame;
	public GameObject driverBackCamera;
	[NonSerialized] public static bool driverBackCameraActive;
	
	public virtual void Start()
	{
		ShowView(true);
	}
	
	public virtual void Update()
	{
		if (Car_parked.cameracontrol && Input.GetMouseButtonDown(0) && ((GUITexture) GetComponent(typeof(GUITexture))).HitTest(Input.mousePosition))
			ShowView(!driverBackCameraActive);
	}
	
	public virtual void ShowView(bool driverView)
	{
		driverBackCameraActive = driverView;
		driverCamera.active = driverView;
		outsideCamera.active = !driverView;
		mirrorFrame.active = driverView;
		driverBackCamera.active = driverView;
	}
}
