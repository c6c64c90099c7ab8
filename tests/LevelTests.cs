/*
 * Drives the example level through Example.Build and Example.Run, the same text commands the
 * program reads, then checks the resulting objects, labels, animator parameters and saved prefs.
 * The tests share static state, namely Engine's object list, Time and the PlayerPrefs.txt file, so
 * parallel runs are turned off. Each test calls Build, which clears the scene, but saved prefs
 * carry over from test to test, so tests that depend on one set it first. O and C look objects and
 * components up by Example.Find paths, hidden objects included.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's level and drives it with the example's commands.
/// </summary>
public class LevelTests
{

	static GameObject O (string name) { return Example.Find(name); }
	static T C<T> (string name) where T : Component { return O(name).GetComponent<T>(); }
	/// <summary>
	/// The enemy copy's slider, which starts full at 1; damage lowers it.
	/// </summary>
	static float Health { get { return C<UISlider>("Enemy(Clone)/Health").value; } }
	static float EnemySpeed { get { return C<EnemyController>("Enemy(Clone)").speed; } }

	static void Run (params string[] lines)
	{
		foreach(string line in lines)
		{
			Example.Run(line);
		}
	}

	/// <summary>
	/// The pref is saved before the level is built, so the scripts' Awake and Start already see it.
	/// </summary>
	static void Build (string key, int value)
	{
		PlayerPrefs.SetInt(key,value);
		Example.Build();
	}

	/// <summary>
	/// From the choice, "wait 1" shows a countdown of 3 and "wait 4" reaches Go, so by default Play
	/// returns with the level running.
	/// </summary>
	static void Play (string choice="ButtonControlClicked", string wait="wait 4")
	{
		Build("isBikeControlShow",0);
		Run("call Timer "+choice,wait);
	}

	static void Rocket ()
	{
		// Uses the Rocket object as the other side of the enemy's OnTriggerExit.
		Run("touch \"Enemy(Clone)\" OnTriggerExit Rocket");
	}

	[Fact]
	public void SoundSettingDecidesWhetherAudioPlays ()
	{
		Run("call Constants setMusic 0");
		Build("sound",1);
		Assert.Equal(new[]{false,true,false},new[]{Constants.isSoundOn(),Constants.isMusicOn(),C<AudioSource>("Music").isPlaying});
		Run("call Constants setSound 0");
		Example.Build();
		Assert.True(C<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void CameraAspectIsForcedEveryFrame ()
	{
		Example.Build();
		// The next frame copies CamTest.val into the camera's aspect.
		Run("set Camera val 2","wait 0.02");
		Assert.Equal(2f,C<Camera>("Camera").aspect);
	}

	[Fact]
	public void DescriptionSetsHeadingAndDetails ()
	{
		Example.Build();
		Run("call Description setDescription \"Level 1\" Chase");
		Assert.Equal("Level 1 Chase",C<UILabel>("Heading").text+" "+C<UILabel>("Details").text);
	}

	[Fact]
	public void LevelStartsAfterTheControlsChoiceAndCountdown ()
	{
		Build("isBikeControlShow",0);
		Assert.False(C<PlayerController>("Player").enabled);
		Run("call Timer ButtonControlClicked","wait 1");
		// Buttons are saved as 1 and tilt as 2, as the tilt test shows.
		Assert.Equal(1,PlayerPrefs.GetInt("BikeControls",0));
		// Choosing destroys the panel, so Find gives null; a later build with a saved choice only
		// hides it.
		Assert.Null(O("Bike Controls"));
		Assert.True(C<PlayerController>("Player").enabled);
		Assert.Equal("3",C<UILabel>("Timer").text);
		Run("wait 3");
		Assert.Equal("Go",C<UILabel>("Timer").text);
		Assert.True(O("Timer").activeSelf);
		foreach(string shown in new[]{"Traffic Panel","Fire Button","Rocket Button","Level Timer","Level Target","Enemy(Clone)"})
		{
			Assert.True(O(shown).activeSelf,shown);
		}
		CarControllerV2 car=C<CarControllerV2>("Player");
		Assert.Equal(new[]{true,true,false},new[]{car.enabled,car.mobileController,car.useAccelerometerForSteer});
	}

	[Fact]
	public void TiltIsSavedAndALaterRunSkipsThePanel ()
	{
		Play("TiltControlClicked","wait 0");
		Assert.Equal(2,PlayerPrefs.GetInt("BikeControls",0));
		Example.Build();
		Assert.False(O("Bike Controls").activeSelf);
		Assert.True(C<PlayerController>("Player").enabled);
		Run("wait 5");
		Assert.False(O("Timer").activeSelf);
		Assert.True(C<CarControllerV2>("Player").useAccelerometerForSteer);
	}

	[Fact]
	public void EnemySpawnsInALaneTurnedAroundWithRandomMaterials ()
	{
		Example.Build();
		Run("call GameManager InitializeEnemyCar","wait 0.02");
		Transform enemy=O("Enemy(Clone)").transform;
		Assert.Contains(enemy.position.x,new[]{6f,13f});
		Assert.Equal(-72f,enemy.position.z,3);
		Assert.Equal(180f,enemy.localEulerAngles.y);
		EnemyTextures textures=C<EnemyTextures>("Enemy");
		Assert.Contains(C<SkinnedMeshRenderer>("Enemy(Clone)/bike_crb").material,textures.BikeMaterial);
		Assert.Contains(C<SkinnedMeshRenderer>("Enemy(Clone)/biker-v3").material,textures.PlayerMaterial);
	}

	[Fact]
	public void EnemyRidesSlowsForAFarPlayerAndTheSpeedTriggerBoostsIt ()
	{
		Example.Build();
		Run("call GameManager InitializeEnemyCar","wait 1");
		// Right after spawning the enemy rides at speed 100; 0.4 s later it has slowed to 15.
		Assert.Equal(-170f,O("Enemy(Clone)").transform.position.z,1);
		Assert.Equal(100f,EnemySpeed);
		Run("wait 0.4");
		Assert.Equal(15f,EnemySpeed);
		Run("move Player 10 0 -1000","touch \"Speed Trigger\" OnTriggerExit \"Enemy(Clone)\"");
		Assert.Equal(50f,EnemySpeed);
		Run("wait 7");
		Assert.Equal(10f,EnemySpeed);
	}

	[Fact]
	public void HeldFireButtonShootsEveryQuarterSecond ()
	{
		Play();
		Run("call \"UI Root\" OnPressedState","wait 0.24");
		// 0.24 s is 12 frames, short of a quarter second, so no shot has landed yet.
		Assert.Equal(1f,Health);
		Run("wait 0.86","call \"UI Root\" OnReleaseState","wait 1");
		// After release the extra second changes nothing: health stays where it was when the
		// button was let go.
		Assert.Equal(0.8f,Health,3);
	}

	[Fact]
	public void RocketHitsOncePerThreeSecondsThenTheEnemySpeedsUp ()
	{
		Play();
		Run("move Player 10 0 -1000","touch \"Enemy(Clone)\" OnTriggerExit Player");
		Assert.Equal(1f,Health);
		Rocket();
		Rocket();
		// Two rockets in a row take half the health only once, which is the three-second lockout.
		Assert.Equal(0.5f,Health);
		Assert.True(C<AudioSource>("Enemy(Clone)").isPlaying);
		Assert.True(C<Animator>("Enemy(Clone)").GetBool("canHit"));
		Run("wait 3");
		Assert.InRange(EnemySpeed,105f,109f);
	}

	[Fact]
	public void EnemyDiesAndTheNextSpawnsBeyondIt ()
	{
		Play();
		Rocket();
		Run("wait 3");
		Rocket();
		GameObject dead=O("Enemy(Clone)");
		Assert.True(dead.GetComponent<Animator>().GetBool("canDie"));
		Assert.Equal("2",C<UILabel>("Level Target").text);
		Assert.Equal("Untagged",dead.tag);
		Assert.False(dead.GetComponent<EnemyController>().enabled || dead.GetComponent<BoxCollider>().isTrigger);
		// The next enemy is 50 units further along -z than the one that died.
		Assert.Equal(dead.transform.position.z-50,GameObject.FindGameObjectWithTag("Enemy").transform.position.z,3);
		Run("call \"Enemy(Clone)\" Destroy_Explosion");
		Assert.NotNull(O("Fire(Clone)"));
		Run("wait 4");
		Assert.Null(O("Fire(Clone)"));
		Assert.True(dead==null);
	}

	[Fact]
	public void DeadRiderGoesAfterFiveSecondsAndTheLastTargetCompletesTheLevel ()
	{
		Play();
		Run("touch \"Speed Trigger\" OnTriggerExit \"Enemy(Clone)\"","set \"Enemy(Clone)\" rocketDamageVal 100");
		Rocket();
		GameObject dead=O("Enemy(Clone)");
		Run("wait 4.9");
		// The dead rider is still there after 4.9 s and gone after 5.1 s.
		Assert.False(dead==null);
		Run("wait 0.2");
		Assert.True(dead==null);
		// With one target left and a rocket of damage 100, the next hit kills and completes the
		// level.
		Run("wait 2","set \"UI Root\" totalTarget 1","set \"Enemy(Clone)\" rocketDamageVal 100");
		Rocket();
		Assert.True(O("Level Complete").activeSelf);
		Assert.Equal(0f,Time.timeScale);
		Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
	}

	[Fact]
	public void LevelTimerRunsFromGoAndEndsTheGameAtZero ()
	{
		Build("isBikeControlShow",0);
		Run("wait 2");
		InGame ingame=C<InGame>("UI Root");
		// No controls choice yet, so the timer label is hidden and the timer has not moved from
		// 120.
		Assert.Equal(new[]{3f,120f},new[]{ingame.totalTarget,ingame.timer});
		Run("call Timer ButtonControlClicked","wait 9");
		Assert.Equal("114",C<UILabel>("Level Timer").text);
		// One second left and 1.1 s of frames run it out; it is clamped to 0, not below.
		Run("set \"UI Root\" timer 1","wait 1.1");
		Assert.True(O("Game Over").activeSelf);
		Assert.Equal(new[]{0f,0f},new[]{Time.timeScale,ingame.timer});
	}

	[Fact]
	public void EnteringATileMovesItOnAndTheIndexWrapsAfterTheLast ()
	{
		Example.Build();
		Run("touch Player OnTriggerEnter Tile5");
		// Tile5 moves five tiles on, from -400 to -900, and its collider stays off until
		// SetPathAccordingly.
		Assert.Equal(-900f,O("Tile5").transform.position.z);
		Assert.False(C<BoxCollider>("Tile5").enabled);
		Run("wait 1","call PathGenerator SetPathAccordingly");
		Assert.True(C<BoxCollider>("Tile5").enabled);
		// After Tile5 the index wraps, so Tile1 moves from 0 to -500.
		Assert.Equal(-500f,O("Tile1").transform.position.z);
	}

	[Fact]
	public void PickupsShowTogetherAndTakingOneAddsToTheSavedTotal ()
	{
		PlayerPrefs.SetInt("TotalNumberOfPickUps",0);
		Build("isBikeControlShow",0);
		Assert.False(C<BoxCollider>("PickUps Button").enabled);
		for(int round=0;round<8;round++)
		{
			// Each round first makes the two pickups differ; after ten seconds they must show or
			// hide together again.
			O("Pickup2").SetActive(!O("Pickup1").activeSelf);
			Run("wait 10");
			Assert.Equal(O("Pickup1").activeSelf,O("Pickup2").activeSelf);
		}
		Run("touch Player OnTriggerEnter Trigger1","touch Player OnTriggerEnter Trigger2");
		Assert.False(O("Pickup1").activeSelf || O("Pickup2").activeSelf);
		// The saved total started at 0, so taking both pickups makes it 2 and turns the pickups
		// button's collider on.
		Assert.Equal(2,PlayerPrefs.GetInt("TotalNumberOfPickUps",0));
		Assert.True(C<BoxCollider>("PickUps Button").enabled);
	}

	[Fact]
	public void RiderAnimationFollowsTheSpeed ()
	{
		Play(wait:"wait 0.5");
		Animator rider=C<Animator>("Player");
		Assert.False(rider.GetBool("canPlay"));
		Run("wait 0.6");
		Assert.True(rider.GetBool("canPlay") && rider.GetBool("canStop"));
		Run("speed Player 10","wait 0.02");
		Assert.Equal(new[]{true,true,false},new[]{rider.GetBool("canDrive"),rider.GetBool("canDriveStart"),rider.GetBool("canStop")});
		Run("speed Player 0","wait 0.02");
		Assert.True(rider.GetBool("canStop") && !rider.GetBool("canDrive"));
	}

	[Fact]
	public void PlayerFarBehindSeesHurryUpThenLosesTheGame ()
	{
		Play();
		GameObject enemy=O("Enemy(Clone)");
		enemy.GetComponent<EnemyController>().enabled=false;
		// 150 behind shows nothing, 250 shows Hurry Up, and 450 also ends the game; the enemy is
		// disabled so it stays where it is.
		foreach(int behind in new[]{250,150,450})
		{
			O("Player").transform.position=new Vector3(10,0,enemy.transform.position.z+behind);
			Run("wait 5");
			Assert.Equal(behind>200,O("Hurry Up").activeSelf);
			Assert.Equal(behind>400,O("Game Over").activeSelf);
		}
	}

	[Fact]
	public void WrongWaySignShowsWhileFacingTheStart ()
	{
		Build("isBikeControlShow",1);
		// At yaw 0 the player faces +z, toward the start point at z 20.
		Run("move Player 10 0 0 0","wait 2.1");
		Assert.True(O("Wrong Way").activeSelf);
		Run("move Player 10 0 0 180","wait 2");
		Assert.False(O("Wrong Way").activeSelf);
	}

	[Fact]
	public void TrafficCarDrivesStepsLanesAndRecoversItsSpeed ()
	{
		Example.Build();
		Transform car=O("Traffic Car").transform;
		Run("wait 1");
		// That is -150 less 30.6, matching 51 frames of 30 × 0.02 = 0.6 units: the one frame Build
		// steps plus the fifty of wait 1.
		Assert.Equal(-180.6f,car.position.z,2);
		Run("touch \"Traffic Car\" OnCollisionEnter Enemy");
		Assert.Equal(8.4f,car.position.x,3);
		Run("touch \"Traffic Car\" OnCollisionEnter Enemy");
		Assert.Equal(10.56f,car.position.x,3);
		// The lowered speed climbs back to the car's speed of 30 within seven seconds.
		Run("set \"Traffic Car\" speed 27","touch \"Traffic Car\" OnCollisionEnter Player","wait 7");
		Assert.Equal(30,C<TrafficCars>("Traffic Car").speed);
	}
}
