/*
 * Scales this object on Start to match the view size of the assigned orthographic camera.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelBackground : MonoBehaviour
{
    public Camera thisCamera;

    public void Start()
    {
        // Orthographic size is half the view height, so size 5 at aspect 1.6 sets x to 16 and y to
        // 10.
        float height = 2 * thisCamera.orthographicSize;
        float width = height * thisCamera.aspect;

        Vector3 scale = transform.localScale;
        scale.x = width;
        transform.localScale = scale;

        scale = transform.localScale;
        scale.y = height;
        transform.localScale = scale;
    }
}
