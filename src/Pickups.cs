/*
 * Every 10 seconds, starting at once, a coin flip shows or hides all pickup objects together. The
 * script also keeps the running pickup count in PlayerPrefs. Awake registers this instance with
 * RefController so that PlayerController can add to the count.
 */
using UnityEngine;

public class Pickups : MonoBehaviour {

	public GameObject[] total_Pickups;
	int pickUp_Generate_Status;

	void Awake ()
	{
		Singleton<RefController>.Instance.pickUpsController_ref=this;
	}


	// Use this for initialization
	void Start () 
	{	
		InvokeRepeating("CheckIsPickUpGenerate",0,10);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	void CheckIsPickUpGenerate ()
	{
		// The integer Range returns 0 or 1 with equal chance.
		pickUp_Generate_Status=Random.Range(0,2);
		print("pickUp_Generate_Status "+ pickUp_Generate_Status);
		if(pickUp_Generate_Status==0)
		{
			PickupsEnableOrDisable(false);
		}
		else
		{
			PickupsEnableOrDisable(true);
		}
	}
	
	void PickupsEnableOrDisable (bool val)
	{
		if(total_Pickups.Length!=0)
		{
			for( int i=0 ; i<total_Pickups.Length ; i++ )
			{
				total_Pickups[i].SetActive(val);
				print ("pickUp_on or off == " + total_Pickups[i]);
			}
		}
	}
	
	
	
	public void SetPickUps (int pickUpsInc)
	{
		// The count is read, added to and written back. A stored 4 with an argument of 1 becomes
		// 5, and a negative argument subtracts.
		PlayerPrefs.SetInt("TotalNumberOfPickUps",GetPickUps()+pickUpsInc);
	}
	
	public int GetPickUps()
	{
		return PlayerPrefs.GetInt("TotalNumberOfPickUps",0);
	}	
}
