/*
 * Makes the road endless by moving tiles forward. Tile indexes are 1-based, and index n moves
 * tiles[n-1] ahead by the length of the whole set.
 */
using UnityEngine;

public class PathGenerator : MonoBehaviour {

	public GameObject[] tiles;
	public float sizeOfEachTile;
	[HideInInspector]
	public int currentTileIndex;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetPathAccordingly()
	{
		// An index one past the end wraps to 1. With 3 tiles of size 100, index 1 moves tiles[0]
		// forward by 300, which places it beyond the last tile.
		if(currentTileIndex==tiles.Length+1)
		{
			currentTileIndex=1;
		}
		tiles[currentTileIndex-1].transform.position=new Vector3(tiles[currentTileIndex-1].transform.position.x,tiles[currentTileIndex-1].transform.position.y,tiles[currentTileIndex-1].transform.position.z+(sizeOfEachTile*tiles.Length));
	
		currentTileIndex++;
	}
}
