using UnityEngine;

public class LoadingToMainMenu : MonoBehaviour 
{
	private int count;
	private float timeCount;
	
	// Use this for initialization
	void Start() 
	{
		// Unloads assets left over from the previous scene before the splash runs.
		Resources.UnloadUnusedAssets();
	}
	
	void OnDestroy()
	{
		Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update() 
	{
		count++;
		timeCount += Time.deltaTime;
		// Fires on every frame after 2 seconds until the scene actually changes.
		if(timeCount >= 2.0f) 
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
