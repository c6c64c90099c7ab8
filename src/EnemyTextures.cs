/*
 * At Start, gives each rider a random bike material and a random rider material. Each material
 * goes onto the skinned mesh of its named child object.
 */
using UnityEngine;

public class EnemyTextures : MonoBehaviour {

	public Material[] BikeMaterial;
	public Material[] PlayerMaterial;

	void Start ()
	{
		BikeTextureAssign();
		EnemyPlayerTextureAssign();
	}

	void BikeTextureAssign ()
	{
		transform.FindChild("bike_crb").GetComponent<SkinnedMeshRenderer>().material=BikeMaterial[Random.Range(0,BikeMaterial.Length)];
	}

	void EnemyPlayerTextureAssign ()
	{
		transform.FindChild("biker-v3").GetComponent<SkinnedMeshRenderer>().material=PlayerMaterial[Random.Range(0,PlayerMaterial.Length)];	
	}
}
