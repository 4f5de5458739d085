/*
 * Applies the static isPaused flag every frame: while paused it freezes time and hides the mirror
 * frame and back camera; when unpaused it restores normal time and shows both only if the driver
 * back camera is active.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseScript : MonoBehaviour
{
	[NonSerialized]
	public static bool isPaused;

	public GameObject pausescreen;

	public GameObject control;

	public GameObject timer;

	public GameObject mirrorframe;

	public GameObject driverbackcamera;

    public virtual void Start()
    {
        isPaused = false;
    }

    public virtual void Update()
    {
        // While paused with a restart pending, neither branch runs, so timeScale keeps its last
        // value.
        if (isPaused && (!PauseMenuScreen.restartClicked))
        {
            Time.timeScale = 0;
            mirrorframe.active = false;
            if (Change_camera.driverBackCameraActive)
                driverbackcamera.active = false;
        }
        else if (!isPaused)
        {
            Time.timeScale = 1f;
            if (Change_camera.driverBackCameraActive)
                mirrorframe.active = true;
            if (Change_camera.driverBackCameraActive)
                driverbackcamera.active = true;
        } 
    }
}
