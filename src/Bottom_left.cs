/*
 * Sets Car_parked's shared left-bottom parking flag when an object tagged PlayerCar enters this
 * trigger, and clears it when any other object enters.
 */
using System;
using UnityEngine;

[Serializable]
public class Bottom_left : MonoBehaviour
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
		if(collision.gameObject.tag == "PlayerCar")
		{	
			Car_parked._leftbottom  = true;
			hi						= true;
		}
		else
		Car_parked._leftbottom  = false;
	}
}
