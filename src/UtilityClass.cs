/*
 * Wraps text in NGUI color markup, putting an opening color tag chosen by ColorType before the
 * text and the closing [-] tag after it.
 */
using UnityEngine;

public class UtilityClass : MonoBehaviour {
	
	public enum ColorType
	{
		Nil,
		Red,
		Blue,
		Green,
		Brown
	}
	
	public static string StringWithColor(string str, ColorType type)
	{
		string strReturn = string.Empty;
		string leftColor = string.Empty;
		string rightColor = "[-]";
		
		// Nil or an unlisted type leaves the opening tag empty, so only [-] is appended to the
		// text.
		switch(type)
		{
			case ColorType.Red:
				leftColor = "[FF3366]";
				break;
			case ColorType.Blue:
				leftColor = "[0066FF]";
				break;
			case ColorType.Green:
				leftColor = "[33FF00]";
				break;
			case ColorType.Brown:
				leftColor = "[CC9900]";
				break;
			default:
				break;
		}
		
		strReturn = leftColor + str + rightColor;
		
		return strReturn;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
