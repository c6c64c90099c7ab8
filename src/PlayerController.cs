/*
 * Drives the rider's animation from the rigidbody speed and handles pickups and road tiles the
 * player enters. Every 5 seconds it measures how far the player is ahead of the enemy in z,
 * showing a hurry-up label and ending the game beyond 400 units. Every 2 seconds it raycasts
 * forward and shows a warning image when the ray hits an object tagged "start".
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public GameObject startingpoint;
	public GameObject hurryUplbl;
	public GameObject negitiveSignImg;
	private GameObject enemy;

	public InGame ingame;

	public Animator guyAnimation;

	/// <summary>
	/// This flag flips on each crossing of 5 units per second, so each branch's animator changes
	/// run once per crossing. At exactly 5, neither branch runs.
	/// </summary>
	bool started=false;

	Vector3 dist;

	void Start ()
	{
		InvokeRepeating ("DirectionCheck",5f,5f);
		InvokeRepeating("ShowNagitiveImg",2f,2);
		Invoke("BikePlay",1.0f);
	}
	void BikePlay ()
	{
		guyAnimation.SetBool("canPlay",true);
	}
	
	void Update ()
	{
		if(rigidbody.velocity.magnitude>5 && started==true )
		{
			guyAnimation.SetBool("canStop",false);
			guyAnimation.SetBool("canDriveStart",true);

			if(rigidbody.velocity.magnitude>5)
			{
				guyAnimation.SetBool("canDrive",true);
				started=false;
			}
		}
		else if(rigidbody.velocity.magnitude<5 && started==false )
		{
			guyAnimation.SetBool("canDrive",false);
			guyAnimation.SetBool("canStop",true);
			started=true;
			
		}
	}

	void OnTriggerEnter (Collider col)
	{
		// Pickups count only while this object is tagged "Player". The pickup's parent is hidden,
		// the stored count rises by 1, and InGame then updates its pickup button.
		if(col.gameObject.tag=="PickUps" && gameObject.tag=="Player")
		{
			print ("pickup cube hide");
			col.gameObject.transform.parent.gameObject.SetActive(false);
			Singleton<RefController>.Instance.pickUpsController_ref.SetPickUps(1);
			Singleton<RefController>.Instance.ingameRef.PickUps_btn_ColliderOnOff();
		}

		if(col.gameObject.tag == "Tiles" )
		{
			print("TilesCollision");
			// The tile's index goes to PathGenerator, which moves that tile ahead. The tile's
			// collider is turned off and comes back on a second later through ColliderOnOffDelay.
			int index=col.gameObject.GetComponent<TileIndex>().thisTileIndex;
			if(GameObject.FindGameObjectWithTag("PathGenerator")!=null)
			{
				GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().currentTileIndex=index;
				GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().SetPathAccordingly();
				col.GetComponent<BoxCollider>().enabled=false;
				StartCoroutine(ColliderOnOffDelay(col.gameObject));
			}
		}
	}

	void OnTriggerExit (Collider other)
	{
	}

	IEnumerator ColliderOnOffDelay (GameObject obj)
	{
		yield return new WaitForSeconds(1.0f);
		obj.GetComponent<BoxCollider>().enabled=true;
	}

	void FindEnemy ()
	{
		enemy=GameObject.FindGameObjectWithTag("Enemy");
	}

	void DirectionCheck ()
	{
        // The enemy reference is cached and looked up again when it is null. A destroyed enemy
        // also compares equal to null in Unity.
        if(enemy == null)
		{
			FindEnemy();
		}
		if(enemy == null)
		{
			return;
		}
		// dist.z is positive when the player is ahead. Player z 650 and enemy z 300 give 350,
		// which shows hurry-up but does not end the game. Anything over 400 sets the InGame timer
		// to 0.
		dist= transform.position-enemy.transform.position;
		if(dist.z>200)
		{
			HurryUpMsg(true);
		}
		else
		{
			HurryUpMsg(false);
		}
		if(dist.z>400)
		{
			print ("game over");
			ingame.timer=0;
		}
	}

	void ShowNagitiveImg ()
	{
		 RaycastHit hit;
        // With no distance argument the raycast has no length limit, and the scaled vector only
        // sets its direction.
        if (Physics.Raycast (transform.position, transform.forward * 1000000, out hit)) 
 		{
			print("hit " + hit );
		    if(hit.collider.tag == "start")
		    {
				print("aaaho");
				negitiveSignImg.SetActive(true);
		    }
		    else
		    {
		    	negitiveSignImg.SetActive(false);
		    }
		}
	}

	void HurryUpMsg (bool val)
	{
		hurryUplbl.SetActive(val);
	}

}
