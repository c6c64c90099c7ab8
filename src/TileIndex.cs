using UnityEngine;

/// <summary>
/// 1-based tile position read by PathGenerator.
/// </summary>
public class TileIndex : MonoBehaviour 
{

	public int thisTileIndex;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
