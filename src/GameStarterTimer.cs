/*
 * Runs the countdown before the race. The in-game UI and the car stay off until a control scheme
 * is chosen. Once it is, a four-second count shows on this object's label. At zero the script
 * turns on the UI and the car, spawns the first enemy and hides itself.
 */
using UnityEngine;

public class GameStarterTimer : MonoBehaviour 
{

	bool timer_start;
	float stageTime;
	int remainingTime;
	EnemyManager enemymanager;
	public GameObject playerCar;
	public GameObject firebtn;
	public GameObject rocketbtn;
	public GameObject levelTimerlbl;
	public GameObject levelTargetlbl;
	public GameObject traffic_panel;
	public GameObject bikeControlsPanel;

	void Awake ()
	{
		stageTime=4;
	}
	void Start ()
	{
		Time.timeScale=1;
		DisableIngameUI();
		BikeControlsShow();
		enemymanager=GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
	}

	void BikeControlsShow ()
	{
		// On the first run the key is unset, so the control panel stays up and the countdown waits
		// for a button click. The flag is written after the check, so every later start skips the
		// panel and begins counting at once.
		if(PlayerPrefs.GetInt("isBikeControlShow",0) == 1)
		{
			bikeControlsPanel.SetActive(false);
			timer_start=true;
			playerCar.GetComponent<PlayerController>().enabled=true;
		}
		PlayerPrefs.SetInt("isBikeControlShow",1);
	}
	public void ButtonControlClicked ()
	{
		PlayerPrefs.SetInt("BikeControls",1);
		timer_start=true;
		Destroy(bikeControlsPanel);
		playerCar.GetComponent<PlayerController>().enabled=true;
	}
	public void TiltControlClicked ()
	{
		PlayerPrefs.SetInt("BikeControls",2);
		timer_start=true;
		Destroy(bikeControlsPanel);
		playerCar.GetComponent<PlayerController>().enabled=true;
	}

	void Update ()
	{
		if(timer_start)
		{
			stageTime-=Time.deltaTime;
			// Convert rounds to the nearest integer, so stageTime 3.4 shows 3. Any value from 0.5
			// down to -0.5 gives 0, which is when "Go" appears.
			remainingTime=System.Convert.ToInt32(stageTime);
			if(remainingTime>0)
			{
				gameObject.GetComponent<UILabel>().text=remainingTime.ToString();	
			}
			else
			{
				if(remainingTime==0)
				{
					EnableIngameUI();
					gameObject.GetComponent<UILabel>().text="Go";
					timer_start=false;
					// The first enemy spawns only when the countdown ends, and this object
					// switches itself off a second later, once "Go" has shown.
					enemymanager.InitializeEnemyCar();
					Invoke("HideTimer",1.0f);
				}
			}
		}
	}

	void HideTimer ()
	{
		gameObject.SetActive(false);
	}

	void SetControlsValues ()
	{
		// ButtonControlClicked stores 1, which means button steering. Any other value, including 2
		// from TiltControlClicked or 0 when unset, turns on accelerometer steering. On later runs
		// the panel is skipped, so the choice stored earlier is used.
		if(PlayerPrefs.GetInt("BikeControls",0) == 1)
		{
			print ("Control one use ");
			playerCar.GetComponent<CarControllerV2>().mobileController = true;
			playerCar.GetComponent<CarControllerV2>().useAccelerometerForSteer=false;
		}
		else
		{
			print ("Control one two ");
			playerCar.GetComponent<CarControllerV2>().mobileController = true;
			playerCar.GetComponent<CarControllerV2>().useAccelerometerForSteer = true;
		}
	}

	void EnableIngameUI ()
	{
		traffic_panel.SetActive(true);
		// The car controller is switched on here, and its steering mode is set by the next call.
		playerCar.GetComponent<CarControllerV2>().enabled=true;
		SetControlsValues();
		firebtn.SetActive(true);
		rocketbtn.SetActive(true);
		levelTimerlbl.SetActive(true);
		levelTargetlbl.SetActive(true);
	}

	void DisableIngameUI ()
	{
		traffic_panel.SetActive(false);
		print ("DisableIngameUI");
		playerCar.GetComponent<CarControllerV2>().enabled=false;
		firebtn.SetActive(false);
		rocketbtn.SetActive(false);
		levelTimerlbl.SetActive(false);
		levelTargetlbl.SetActive(false);
	}


}
