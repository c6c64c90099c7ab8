using UnityEngine;

/// <summary>
/// The in-game HUD on "UI Root": the level's targets and timer, the fire and pickups buttons.
/// </summary>
public class InGame : MonoBehaviour
{

	public LevelsController levelsController;
	public int level;
	public UILabel levelTimerLabel;
	public UILabel levelTargetLabel;
	public GameObject pickUpsButton;
	public GameObject gameOverPanel;
	public GameObject levelCompletePanel;

	[HideInInspector]
	public int totalTarget;
	[HideInInspector]
	public float timer;

	void Awake ()
	{
		Singleton<RefController>.Instance.ingameRef=this;
	}

	void Start ()
	{
		totalTarget=levelsController.totalTarget[level];
		timer=levelsController.totalTimer[level];
		levelTargetLabel.text=totalTarget.ToString();
		PickUps_btn_ColliderOnOff();
	}

	/// <summary>
	/// The timer runs only while its label is shown, from "Go"; at 0 the game is over and time stops.
	/// </summary>
	void Update ()
	{
		if(!levelTimerLabel.gameObject.activeSelf)
		{
			return;
		}
		timer-=Time.deltaTime;
		if(timer<=0)
		{
			timer=0;
			gameOverPanel.SetActive(true);
			Time.timeScale=0;
		}
		levelTimerLabel.text=((int)timer).ToString();
	}

	/// <summary>
	/// One target fewer; the last one completes the level and stops time.
	/// </summary>
	public void Update_Total_Target ()
	{
		totalTarget--;
		levelTargetLabel.text=totalTarget.ToString();
		if(totalTarget==0)
		{
			levelCompletePanel.SetActive(true);
			Time.timeScale=0;
		}
	}

	public void Fire_btn_Clicked ()
	{
		GameObject enemy=GameObject.FindGameObjectWithTag("Enemy");
		if(enemy!=null)
		{
			EnemyController enemyController=enemy.GetComponent<EnemyController>();
			enemyController.Update_EnemyHealth(enemyController.bulletDamageVal);
		}
	}

	public void PickUps_btn_ColliderOnOff ()
	{
		pickUpsButton.GetComponent<BoxCollider>().enabled=Singleton<RefController>.Instance.pickUpsController_ref.GetPickUps()>0;
	}
}
