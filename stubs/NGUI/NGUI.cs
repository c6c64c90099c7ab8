// Stand-ins for NGUI's UILabel (its text) and UISlider (its value, held within 0..1 as NGUI does).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	float current = 1;

	public float value
	{
		get { return current; }
		set { current = System.Math.Clamp(value, 0f, 1f); }
	}
}
