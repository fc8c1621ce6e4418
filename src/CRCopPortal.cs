/*
 * Teleports the local player when a Player-tagged object enters one of three named portal
 * triggers. The portal object's name picks the destination group: hall, maze or boat. A helper
 * then picks one of four spawn points in that group at random under
 * SpawnPosition/CopPortalPosition. Although the entering object's tag is checked, the transform
 * moved is always the local CRPlayer singleton's.
 */
using UnityEngine;

public class CRCopPortal : MonoBehaviour {

	
	void Start () 
	{

	}
	
	void Update () 
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			// A portal with any other name does nothing.
			switch(this.gameObject.name)
			{
			case "CopToHallPortal":
			{
				CRPlayer.mInstance.transform.position = this.GetCopToHallPosition();
				break;
			}
			case "CopToMazePortal":
			{
				CRPlayer.mInstance.transform.position = this.GetCopToMazePosition();
				break;
			}
			case "CopToBoatPortal":
			{
				CRPlayer.mInstance.transform.position = this.GetCopToBoatPosition();	
				break;
			}
			}
		}
	}

	Vector3 GetCopToHallPosition()
	{
		// Point 1 is looked up as a default before the random choice, so two name lookups, each
		// walking the scene hierarchy, happen per teleport.
		Vector3 pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopHallPosition/CopHallPosition1").transform.position;
		// Random.Range with int arguments excludes the upper bound, so rand is 1 to 4 with equal
		// chance. One case therefore always matches and overwrites the default.
		int rand = Random.Range(1,5);
		switch(rand)
		{
		case 1:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopHallPosition/CopHallPosition1").transform.position;
			break;
		}
		case 2:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopHallPosition/CopHallPosition2").transform.position;
			break;
		}
		case 3:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopHallPosition/CopHallPosition3").transform.position;
			break;
		}	
		case 4:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopHallPosition/CopHallPosition4").transform.position;
			break;
		}
		
		}
		return pos;
	}

	Vector3 GetCopToMazePosition()
	{
		// Same scheme as the hall helper with the maze points; all four children must exist, or
		// the transform access fails.
		Vector3 pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopMazePosition/CopMazePosition1").transform.position;
		int rand = Random.Range(1,5);
		switch(rand)
		{
		case 1:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopMazePosition/CopMazePosition1").transform.position;
			break;
		}
		case 2:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopMazePosition/CopMazePosition2").transform.position;
			break;
		}
		case 3:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopMazePosition/CopMazePosition3").transform.position;
			break;
		}	
		case 4:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopMazePosition/CopMazePosition4").transform.position;
			break;
		}
			
		}
		return pos;
	}
	
	Vector3 GetCopToBoatPosition()
	{
		// Same scheme with the boat points.
		Vector3 pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopBoatPosition/CopBoatPosition1").transform.position;
		int rand = Random.Range(1,5);
		switch(rand)
		{
		case 1:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopBoatPosition/CopBoatPosition1").transform.position;
			break;
		}
		case 2:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopBoatPosition/CopBoatPosition2").transform.position;
			break;
		}
		case 3:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopBoatPosition/CopBoatPosition3").transform.position;
			break;
		}	
		case 4:
		{
			pos = GameObject.Find ("SpawnPosition/CopPortalPosition/CopBoatPosition/CopBoatPosition4").transform.position;
			break;
		}
			
		}
		return pos;
	}

}
