/*
 * Animates whichever end-of-game camera this script is on, but only while that camera is enabled.
 * The BoatCamera drifts along world X at 4 units per second. The BombCamera activates the assigned
 * fire effect, repeating the SetActive call every frame.
 */
using UnityEngine;

public class CRGameOverAnimation : MonoBehaviour {
	Camera m_AnimationCamera;
	public GameObject m_FireEffect;

	void Start () 
	{
		// Cached in Start and read by Update every frame, so the object must carry a Camera.
		this.m_AnimationCamera = this.transform.GetComponent<Camera> ();
	}
	
	void Update () 
	{
		if (this.m_AnimationCamera.enabled) {
			switch (this.gameObject.name) {
			case "BoatCamera": {
				this.m_AnimationCamera.transform.position =  new Vector3(this.m_AnimationCamera.transform.position.x + Time.deltaTime * 4, 
			                  this.m_AnimationCamera.transform.position.y,this.m_AnimationCamera.transform.position.z);
					break;
				}
			case "BombCamera":{
					this.m_FireEffect.SetActive(true);
					break;
				}
			}
		}
	}
}
