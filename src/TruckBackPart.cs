/*
 * On Start, caches the scene's Player_car transform and this object's RearBody child transform.
 */
using System;
using UnityEngine;

[Serializable]
public class TruckBackPart : MonoBehaviour
{

    public Transform playerCar;

    public Transform rearBody;

    public virtual void Start()
    {
        playerCar = GameObject.Find("Player_car").transform;
        rearBody = transform.FindChild("RearBody");
    }

    public virtual void OnCollisionEnter(Collision collision)
    {        
    }
}
