using UnityEngine;
using System.Collections;

/// <summary>
/// When an enemy leaves this trigger, its speed is set to 50. Seven seconds later it is set to 10,
/// unless the enemy has been destroyed by then.
/// </summary>
public class SpeedController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnTriggerExit (Collider coll)
	{
		if(coll.gameObject.tag.Equals("Enemy"))
		{
			coll.gameObject.GetComponent<EnemyController>().speed=50;
			StartCoroutine(SpeedReduce(coll.gameObject));
		}
	}

	IEnumerator SpeedReduce (GameObject obj)
	{
		yield return new WaitForSeconds(7f);
		if(obj!=null)
		{
			obj.GetComponent<EnemyController>().speed=10;
		}
	}

}
