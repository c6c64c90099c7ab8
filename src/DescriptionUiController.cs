/*
 * Puts a heading and a body text onto the two assigned labels whenever setDescription is called.
 */
using UnityEngine;

public class DescriptionUiController : MonoBehaviour {
	
	public UILabel heading;
	public UILabel details;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void setDescription(string h, string d){
		heading.text = h;
		details.text = d;
	}
}
