/*
 * Trigger that sets Car_parked's top-left flag according to whether the collider that entered last
 * was tagged PlayerCar.
 */
using System;
using UnityEngine;

[Serializable]
public class Top_left : MonoBehaviour
{

    public bool hi;



    public virtual void Start()
    {

    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "PlayerCar")
        {
            Car_parked._lefttop = true;
            hi = true;
        }
        else
        {
            // Any other collider entering clears the flag, even after the player car set it.
            Car_parked._lefttop = false;
        }
    }
}
