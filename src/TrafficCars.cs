/*
 * Moves a traffic car forward at its speed every frame. Hitting an enemy shifts the car toward the
 * other lane, and hitting the player starts a speed check once a second.
 */
using UnityEngine;

public class TrafficCars : MonoBehaviour 
{

	public GameObject playeCar;
	public int speed=30;
	int InitialSpeed;
	// Use this for initialization
	void Start () 
	{
		InitialSpeed=speed;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(0,0,Time.deltaTime*speed);
	}

	void PlayerDistanceCheck ()
	{
		// A speed below InitialSpeed rises by 1 each second until it matches, and then the repeat
		// is cancelled. For example, 20 with an initial speed of 30 recovers in ten seconds.
		if(speed==0 || speed!=InitialSpeed)
		{
			speed=speed+1;
		}
		else
		{
			CancelInvoke("PlayerDistanceCheck");
		}
	}

	void OnCollisionEnter ( Collision  col) 
	{
		print("**********"+gameObject.name);
		print("@@@@@@@@@@"+col.gameObject.name) ;

		if(col.gameObject.tag == "Enemy")
		{
			print("***((())**"+gameObject.name);
			TrafficRePosition();
		}
		if(col.gameObject.tag== "Player")
		{
			print("***((())**"+gameObject.name);
			InvokeRepeating("PlayerDistanceCheck",0,1);
		}
	}

	void TrafficRePosition ()
	{
		// The lane switch runs once per collision, and Lerp clamps t to 1. With deltaTime 0.02 and
		// speed 30, t is 0.6, so the car moves 60% of the way from x ≥ 12 toward 6, or from a
		// lower x toward 12.
		if(transform.localPosition.x >= 12.0f)
		{
			transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(6.0f,transform.localPosition.y,transform.localPosition.z),Time.deltaTime*speed);
		}
		else
		{
			transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(12.0f,transform.localPosition.y,transform.localPosition.z),Time.deltaTime*speed);
		}
	}
}
