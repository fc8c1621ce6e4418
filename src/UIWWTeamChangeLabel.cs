using UnityEngine;

/// <summary>
/// Blanks its UILabel after more than 256 counted frames with text, then restarts the count. The
/// real time depends on frame rate.
/// </summary>
public class UIWWTeamChangeLabel : MonoBehaviour {
	
	private int frame = 0;

	// Use this for initialization
	void Start () {
		frame = 0;
		gameObject.GetComponent<UILabel>().text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.GetComponent<UILabel>().text != string.Empty)
		{
			frame ++;
			if(frame > 256)
			{	
				gameObject.GetComponent<UILabel>().text = string.Empty;	
				frame = 0;
			}
		}	

	}
}
