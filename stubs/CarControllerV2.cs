// Stand-in for the vehicle controller package's CarControllerV2: the two flags GameStarterTimer
// sets. It drives nothing.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
	public bool mobileController;
	public bool useAccelerometerForSteer;
}
