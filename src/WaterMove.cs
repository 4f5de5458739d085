using System;
using UnityEngine;

[Serializable]
public class WaterMove : MonoBehaviour
{
    public float MoveInX;

    public float MoveInY;


    public virtual void Update()
    {
        // Scaled time stops while paused, so the water freezes too; at 0.05, ten seconds gives
        // offset 0.5.
        float num = Time.time*MoveInX;
        float num2 = Time.time*MoveInY;
        ((Component) this).renderer.material.SetTextureOffset("_MainTex", new Vector2(num, num2));
    }

    public WaterMove() { MoveInX = 0.05f; }
}
