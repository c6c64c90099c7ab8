/*
 * Moves an enemy forward every frame, takes damage when the player's trigger leaves it, and on
 * death passes control to EnemyManager for the next spawn. Health starts at 100 and is copied to
 * the slider as a 0–1 fraction, and death is judged from the slider value. After a hit, further
 * hits are blocked until SpeedIncrease runs three seconds later.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour 
{
	public UISlider enemyHealthSlider;

	public GameObject explosion_prefab;
	public GameObject fire_prefab;
	private GameObject playerCar;
	private EnemyManager enemymanager;
	private InGame ingame;
	private float enemyHealth=100;

	public int rocketDamageVal=50;
	public int bulletDamageVal=5;
	public float speed=100;
	private float enemyXPos;

	private bool HitOnce=true;

	public Animator enemyAnimator;
	private GameObject obj;
	private GameObject fireobj;

	void Start ()
	{
		enemyXPos=0;
		enemymanager=GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
		playerCar=GameObject.FindGameObjectWithTag("Player");
		ingame=GameObject.Find("UI Root").GetComponent<InGame>();
	}

	void Update ()
	{
		transform.Translate(0,0,Time.deltaTime*speed);
		CarMove();
		CheckTrafficDistance();
		CheckDistance();
	}

	void CheckDistance ()
	{
		// Once the player is more than 200 units past this enemy in local z, the enemy's speed is
		// set to 15.
		if(playerCar.transform.localPosition.z > transform.localPosition.z + 200 )
		{
			speed = 15;
		}
	}

	void CarMove ()
	{
	}

	void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject.tag.Equals("BikePlayer") && HitOnce==true)
		{
			print("Enemy Hits ");
			// A hit uses rocketDamageVal, so with 50 the first hit takes health from 100 to 50
			// (slider 0.5) and the second takes it to 0, which kills the enemy.
			Update_EnemyHealth(rocketDamageVal);
			audio.Play();
			HitOnce=false;
			Invoke("SpeedIncrease",3f);
		}
	}

	void SpeedIncrease ()
	{
		speed=speed+Random.Range(5,10);
		HitOnce=true;
	}
	
	void CheckTrafficDistance ()
	{
	}

	public void Update_EnemyHealth ( int healthReduceRate )
	{
		enemyHealth=enemyHealth-healthReduceRate;
		enemyHealthSlider.value=enemyHealth/100;
		Check_EnemyHealth();
		enemyAnimator.SetTrigger("canHit");
	}

	void Check_EnemyHealth ()
	{
		if(enemyHealthSlider.value <= 0 )
		{
			Explosion_Initialize();
			enemymanager.lastCarDiePosition=transform;
			ingame.Update_Total_Target();
			print("Total Target Left "+ingame.totalTarget);
			// A replacement is spawned only while targets remain. It is placed from
			// lastCarDiePosition, which was set just above.
			if(ingame.totalTarget != 0)
			{
				print("InitializeEnemyCar ");
				enemymanager.InitializeEnemyCar();
				speed=0;
			}

			// Turning the script off stops Update, so the wreck no longer moves. Clearing the tag
			// keeps tag lookups for "Enemy" from finding it again.
			enabled=false;
			tag="Untagged";
			gameObject.GetComponent<BoxCollider>().isTrigger=false;

		}
	}

	void Explosion_Initialize()
	{
		speed=0;
		enemyAnimator.SetBool("canDie",true);
		// The wreck is removed five seconds after death.
		Invoke("DestroyCar",5.0f);
	}

	void Destroy_Explosion()
	{
		Destroy (obj);
		Fire_Initialize();
	}


	void Fire_Initialize()
	{
		fireobj = Instantiate (fire_prefab, transform.position, Quaternion.identity) as GameObject;
		gameObject.GetComponent<BoxCollider>().enabled=true;
		Invoke("DestroyCar",4.0f);

	}
	
	void DestroyCar ()
	{
		Destroy(gameObject);
		Destroy(fireobj);
	}
}
