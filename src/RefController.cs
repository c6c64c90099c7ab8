/*
 * Holds the InGame and Pickups references that other scripts reach through
 * Singleton<RefController>.Instance.
 */
using UnityEngine;

public class RefController : Singleton<RefController> 
{

	public InGame ingameRef;
	public Pickups pickUpsController_ref;

}
