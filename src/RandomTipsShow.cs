using UnityEngine;

/// <summary>
/// Picks one tip when the label first starts; it does not change later.
/// </summary>
public class RandomTipsShow : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{	
		gameObject.GetComponent<UILabel>().text = UserDataController.GetRandomTips();
		
	}

	// Update is called once per frame
	void Update () 
	{	


	}
}
