/*
 * Scrolls the main texture offset in proportion to elapsed time; for example, MoveInX 0.05 gives
 * 0.5 after ten seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterMove : MonoBehaviour
{
    public float MoveInX = 0.05f;

    public float MoveInY;


    public virtual void Update()
    {
        renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time*MoveInX, Time.time*MoveInY));
    }
}
