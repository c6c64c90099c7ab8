/*
 * While the button is held, calls the InGame fire action on this object about every 0.25 seconds.
 * A press resets the timer, so the first shot comes 0.25 seconds after the press, and a release
 * stops firing.
 */
using UnityEngine;

public class Fire : MonoBehaviour 
{
	
	bool canFire;
		float fireTimer;
	 InGame gamePlayInstance;
	// Use this for initialization
	void Start () 
	{
		gamePlayInstance=gameObject.GetComponent<InGame>();
		fireTimer=0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(canFire)
		{
			if(Time.time - fireTimer>0.25f)
			{
				gamePlayInstance.Fire_btn_Clicked();
				fireTimer=Time.time;
			}
		}
	}

	public void  OnPressedState()
	{
		canFire=true;
		fireTimer=Time.time;
	}
	public void  OnReleaseState()
	{
		canFire=false;
	}

}
