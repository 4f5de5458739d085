/*
 * Trigger that sets Car_parked's top-right flag according to whether the collider that entered
 * last was tagged PlayerCar.
 */
using System;
using UnityEngine;

[Serializable]
public class Top_right : MonoBehaviour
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
            Car_parked._righttop = true;
            hi = true;
        }
        else
        {
            // Any other collider entering clears the flag, even after the player car set it.
            Car_parked._righttop = false;
        }
    }
}
