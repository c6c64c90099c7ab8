// The start: does the engine's part for one level, as its scene would hold it, then takes typed
// commands from standard input (see README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Example
{

	public static void Main ()
	{
		// Commands and the show output then parse and print decimals with a dot whatever the
		// machine's locale; floats concatenated into strings, as the yaw in show, use the current
		// culture.
		CultureInfo.CurrentCulture=CultureInfo.InvariantCulture;
		Build();
		// Reads until standard input ends; a failing line only prints its message, so later lines
		// still run.
		for(string line;(line=Console.ReadLine())!=null;)
		{
			try
			{
				Run(line);
			}
			catch(Exception e)
			{
				// Send and Engine.Call invoke with DoNotWrapExceptions, so this is the script's
				// own exception message and not a TargetInvocationException wrapper.
				Console.WriteLine("error: "+e.Message);
			}
		}
	}

	/// <summary>
	/// Builds the level's objects from the real classes, then runs one frame so that Start runs.
	/// </summary>
	public static void Build ()
	{
		// Clearing first lets Build be called again and again, as the tests do, each time with a
		// new scene, no pending invokes or coroutines and Time.timeScale back at 1.
		Engine.Clear();
		Make("PickUps Button").AddComponent<BoxCollider>();
		UILabel levelTimer=Make("Level Timer").AddComponent<UILabel>(), levelTarget=Make("Level Target").AddComponent<UILabel>();

		GameObject description=Make("Description");
		DescriptionUiController descriptionUi=description.AddComponent<DescriptionUiController>();
		descriptionUi.heading=Make("Heading",parent:description).AddComponent<UILabel>();
		descriptionUi.details=Make("Details",parent:description).AddComponent<UILabel>();

		GameObject enemy=Make("Enemy","Enemy");
		EnemyController enemyController=enemy.AddComponent<EnemyController>();
		enemyController.enemyHealthSlider=Make("Health",parent:enemy).AddComponent<UISlider>();
		enemyController.enemyAnimator=enemy.AddComponent<Animator>();
		// Hidden templates: Engine.Step runs Start and Update only on objects active in the
		// hierarchy, so these never run themselves.
		enemyController.fire_prefab=Make("Fire",active:false);
		enemyController.explosion_prefab=Make("Explosion",active:false);
		EnemyTextures textures=enemy.AddComponent<EnemyTextures>();
		textures.BikeMaterial=new[]{new Material{name="Red Bike"},new Material{name="Blue Bike"}};
		textures.PlayerMaterial=new[]{new Material{name="Red Rider"},new Material{name="Blue Rider"}};
		Make("bike_crb",parent:enemy).AddComponent<SkinnedMeshRenderer>();
		Make("biker-v3",parent:enemy).AddComponent<SkinnedMeshRenderer>();
		enemy.AddComponent<BoxCollider>().isTrigger=true;
		enemy.AddComponent<AudioSource>();
		// The enemy is a hidden template in EnemyManager.EnemyCars; the tests look up copies of it
		// under the name "Enemy(Clone)".
		enemy.SetActive(false);

		GameObject gameManager=Make("GameManager","GameManager");
		gameManager.AddComponent<EnemyManager>().EnemyCars=new[]{enemy};
		LevelsController levels=gameManager.AddComponent<LevelsController>();
		// One entry per level, read by InGame at index ingame.level: level 0 has 3 targets and 120
		// seconds.
		levels.totalTarget=new[]{3};
		levels.totalTimer=new[]{120};

		GameObject uiRoot=Make("UI Root");
		InGame ingame=uiRoot.AddComponent<InGame>();
		ingame.levelsController=levels;
		ingame.level=0;
		ingame.levelTimerLabel=levelTimer;
		ingame.levelTargetLabel=levelTarget;
		// Engine.Find takes the first object of that name in creation order, hidden or not.
		ingame.pickUpsButton=Engine.Find("PickUps Button");
		ingame.gameOverPanel=Make("Game Over",active:false);
		ingame.levelCompletePanel=Make("Level Complete",active:false);
		uiRoot.AddComponent<Fire>();

		GameObject player=Make("Player","Player",10,0,0,180);
		PlayerController playerController=player.AddComponent<PlayerController>();
		// Starts disabled; the tests expect it enabled once a controls choice is made or was
		// saved.
		playerController.enabled=false;
		playerController.ingame=ingame;
		playerController.guyAnimation=player.AddComponent<Animator>();
		playerController.hurryUplbl=Make("Hurry Up",active:false);
		playerController.negitiveSignImg=Make("Wrong Way",active:false);
		// Placed 20 units behind the player, who faces -z at yaw 180; the box of 20 by 10 by 1
		// gives Physics.Raycast something to hit there.
		playerController.startingpoint=Make("Start","start",10,0,20);
		playerController.startingpoint.AddComponent<BoxCollider>().size=new Vector3(20,10,1);
		player.AddComponent<CarControllerV2>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();

		GameObject timer=Make("Timer");
		timer.AddComponent<UILabel>();
		GameStarterTimer starter=timer.AddComponent<GameStarterTimer>();
		starter.playerCar=player;
		starter.firebtn=Make("Fire Button");
		starter.rocketbtn=Make("Rocket Button");
		starter.levelTimerlbl=levelTimer.gameObject;
		starter.levelTargetlbl=levelTarget.gameObject;
		starter.traffic_panel=Make("Traffic Panel");
		starter.bikeControlsPanel=Make("Bike Controls");

		PathGenerator path=Make("PathGenerator","PathGenerator").AddComponent<PathGenerator>();
		// Tiles lie along -z, at z 0, -100, -200, -300 and -400; the tests expect an entered Tile5
		// to move from -400 to -900, five tiles further on.
		path.sizeOfEachTile=-100;
		path.tiles=new GameObject[5];
		for(int i=0;i<path.tiles.Length;i++)
		{
			path.tiles[i]=Make("Tile"+(i+1),"Tiles",10,0,-100*i);
			// The index is 1-based: Tile1 gets 1, Tile5 gets 5.
			path.tiles[i].AddComponent<TileIndex>().thisTileIndex=i+1;
			path.tiles[i].AddComponent<BoxCollider>().size=new Vector3(20,10,100);
		}

		Pickups pickups=Make("Pickups").AddComponent<Pickups>();
		pickups.total_Pickups=new[]{Make("Pickup1"),Make("Pickup2")};
		for(int i=0;i<pickups.total_Pickups.Length;i++)
		{
			// Each trigger is a child of its pickup, so hiding a pickup also makes its trigger
			// inactive in the hierarchy.
			Make("Trigger"+(i+1),"PickUps",parent:pickups.total_Pickups[i]).AddComponent<BoxCollider>();
		}

		// The tests pass this object as the other side of OnTriggerExit on the enemy to stand for
		// a rocket hit.
		Make("Rocket","BikePlayer").AddComponent<BoxCollider>();
		GameObject trafficCar=Make("Traffic Car","Untagged",12,0,-150,180);
		TrafficCars traffic=trafficCar.AddComponent<TrafficCars>();
		traffic.playeCar=player;
		traffic.speed=30;
		trafficCar.AddComponent<BoxCollider>();
		GameObject speedTrigger=Make("Speed Trigger");
		speedTrigger.AddComponent<SpeedController>();
		speedTrigger.AddComponent<BoxCollider>();
		GameObject music=Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<AudioOnOff>();
		GameObject cam=Make("Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CamTest>().val=1.5f;
		// One frame of 0.02 s, so every enabled behaviour on an active object gets its Start and
		// then one Update.
		Engine.Step(0.02f);
	}

	static GameObject Make (string name, string tag="Untagged", float x=0, float y=0, float z=0, float yaw=0, GameObject parent=null, bool active=true)
	{
		GameObject o=new GameObject(name);
		o.tag=tag;
		// The parent is set before localPosition, so x, y and z are taken relative to the parent.
		o.transform.parent=parent==null ? null : parent.transform;
		o.transform.localPosition=new Vector3(x,y,z);
		o.transform.localEulerAngles=new Vector3(0,yaw,0);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// An object by name, hidden ones too, the first living one; "Parent/Child" names a child.
	/// </summary>
	public static GameObject Find (string path)
	{
		// "Enemy(Clone)/Health" finds the first "Enemy(Clone)" in Engine's list, then its child
		// "Health"; a missing step makes every later step null.
		string[] names=path.Split('/');
		Transform found=Engine.Find(names[0])?.transform;
		foreach(string name in names.Skip(1))
		{
			found=found?.FindChild(name);
		}
		return found?.gameObject;
	}

	/// <summary>
	/// Runs one command line; words are split at spaces, double quotes keep words together.
	/// </summary>
	public static void Run (string line)
	{
		// Quoted words lose their quotes: touch "Speed Trigger" OnTriggerExit "Enemy(Clone)" gives
		// the four words touch, Speed Trigger, OnTriggerExit and Enemy(Clone).
		string[] w=Regex.Matches(line,"\"([^\"]*)\"|\\S+").Select(m=>m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if(w.Length==0)
		{
			return;
		}
		// For wait the second word is a number, and for call on a static class it is a type name;
		// then o is null, which those branches allow.
		GameObject o=w.Length>1 ? Find(w[1]) : null;
		if(w[0]=="wait")
		{
			// Engine.Step rounds to whole 0.02 s frames: "wait 0.24" is 12 frames, "wait 0" none.
			Engine.Step(Number(w[1]));
		}
		else if(w[0]=="call")
		{
			// Words after the method name are converted in order to the parameter types, so call
			// Description setDescription "Level 1" Chase passes two strings; a word count that
			// differs from the parameter count makes the call fail.
			Send(o,w[1],w[2],p=>w.Skip(3).Select((a,i)=>Convert.ChangeType(a,p[i].ParameterType,CultureInfo.InvariantCulture)).ToArray());
		}
		else if(!"touch move speed set show".Split(' ').Contains(w[0]))
		{
			Console.WriteLine("unknown command "+w[0]);
		}
		else if(o==null)
		{
			Console.WriteLine("no object "+w[1]);
		}
		else if(w[0]=="touch")
		{
			GameObject other=Find(w[3]);
			if(other==null)
			{
				Console.WriteLine("no object "+w[3]);
				return;
			}
			// OnCollisionEnter gets a Collision naming the other object; any other message gets
			// the other object's first Collider, which is null if it has none.
			Send(o,w[1],w[2],p=>new[]{w[2]=="OnCollisionEnter" ? new Collision{gameObject=other} : (object)other.GetComponent<Collider>()});
		}
		else if(w[0]=="move")
		{
			o.transform.position=new Vector3(Number(w[2]),Number(w[3]),Number(w[4]));
			// Pitch and roll are set to 0; with no fifth number the yaw stays as it was.
			o.transform.localEulerAngles=new Vector3(0,w.Length>5 ? Number(w[5]) : o.transform.localEulerAngles.y,0);
		}
		else if(w[0]=="speed")
		{
			// The velocity points along the yaw-only forward vector; an object without a Rigidbody
			// fails here with an error line.
			o.GetComponent<Rigidbody>().velocity=o.transform.forward*Number(w[2]);
		}
		else if(w[0]=="set")
		{
			// GetField finds only public fields; the first component in added order that has one
			// of that name is chosen.
			Component c=o.components.FirstOrDefault(k=>k.GetType().GetField(w[2])!=null);
			if(c==null)
			{
				Console.WriteLine("no field "+w[2]+" on "+w[1]);
				return;
			}
			FieldInfo field=c.GetType().GetField(w[2]);
			// The text is converted to the field's type: "set Camera val 2" stores the float 2 in
			// CamTest.val.
			field.SetValue(c,Convert.ChangeType(w[3],field.FieldType,CultureInfo.InvariantCulture));
		}
		else
		{
			Console.WriteLine(o.name+(o.activeSelf ? " active" : " hidden")+", tag "+o.tag+", at "+o.transform.position+", yaw "+o.transform.localEulerAngles.y);
			foreach(Component c in o.components)
			{
				Console.WriteLine("  "+c.GetType().Name+": "+string.Join(", ",Members(c)));
			}
		}
	}

	static float Number (string s)
	{
		return float.Parse(s,CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Calls the method on each of the object's components that has it, or on a static class.
	/// </summary>
	static void Send (GameObject o, string target, string method, Func<ParameterInfo[],object[]> args)
	{
		// With no object the target names a type in the game's own assembly, such as Constants,
		// and the method is called statically.
		Type type=o==null ? typeof(InGame).Assembly.GetType(target) : null;
		if(o==null && type==null)
		{
			Console.WriteLine("no object "+target);
			return;
		}
		// One null receiver stands for the static call, so the loop below works for both cases.
		object[] receivers=o!=null ? o.components.ToArray() : new object[]{null};
		MethodInfo[] called=receivers.Select(r=>Engine.Method(r==null ? type : r.GetType(),method)).ToArray();
		for(int i=0;i<receivers.Length;i++)
		{
			// The arguments are built anew for each method from its own parameters, so components
			// with differing signatures each get a matching list.
			called[i]?.Invoke(receivers[i],BindingFlags.DoNotWrapExceptions,null,args(called[i].GetParameters()),null);
		}
		// Nothing is printed as long as at least one component had the method.
		if(called.All(m=>m==null))
		{
			Console.WriteLine("no method "+method+" on "+target);
		}
	}

	static string[] Members (Component c)
	{
		// IsSubclassOf is false for Component itself, so Object.name and Component's gameObject,
		// transform and tag are left out, while Behaviour.enabled and the scripts' own members
		// show.
		return c.GetType().GetFields().Cast<MemberInfo>().Concat(c.GetType().GetProperties())
			.Where(m=>m.DeclaringType.IsSubclassOf(typeof(Component)))
			.Select(m=>m.Name+"="+Format(m is FieldInfo ? ((FieldInfo)m).GetValue(c) : ((PropertyInfo)m).GetValue(c))).ToArray();
	}

	static string Format (object value)
	{
		// The cast makes the engine's == apply, so a destroyed object prints as null like a real
		// null.
		if(value==null || value is UnityEngine.Object && (UnityEngine.Object)value==null)
		{
			return "null";
		}
		// Strings are excluded because they are enumerable too; arrays and lists print as [a, b]
		// with each item formatted the same way.
		if(value is IEnumerable && !(value is string))
		{
			return "["+string.Join(", ",((IEnumerable)value).Cast<object>().Select(Format))+"]";
		}
		return value.ToString();
	}
}
