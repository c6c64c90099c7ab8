/*
 * Holds the target counts and timer values for each level, as arrays set in the inspector.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour
{

	public int[] totalTarget;
	public int[] totalTimer;

}
