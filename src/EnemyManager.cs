/*
 * Spawns a random enemy prefab. The first car goes to a fixed start point in one of two lanes, and
 * each later car goes 50 units lower in z than where the last enemy died. Every car is turned 180
 * degrees around y.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour 
{

	public GameObject[] EnemyCars;
	public Transform lastCarDiePosition;

	public void InitializeEnemyCar ()
	{
		print("new car");
		GameObject obj=Instantiate(EnemyCars[Random.Range(0,EnemyCars.Length)], Vector3.zero, Quaternion.identity) as GameObject;
		if(lastCarDiePosition==null)
		{
			// The integer Range returns 1 to 9. Values 1, 3, 5 and 7 give lane x 13, and every
			// other value gives x 6, so x 6 is picked five times in nine.
			int index=Random.Range(1,10);
			if(index==1 || index==3 || index==5 || index==7)
			{
				obj.transform.localPosition=new Vector3(13.0f,-14.17854f,-70.0f);
			}
			else if(index==2 || index==4 || index==6 || index==8)
			{
				obj.transform.localPosition=new Vector3(6f,-14.17854f,-70.0f);
			}
			else
			{
				obj.transform.localPosition=new Vector3(6.0f,-14.17854f,-70.0f);
			}
		}
		else
		{
			obj.transform.position=new Vector3(lastCarDiePosition.position.x,lastCarDiePosition.position.y,lastCarDiePosition.position.z-50);
		}
		obj.transform.localEulerAngles=new Vector3(0,180,0);
		
		obj.SetActive(true);
	}
}
