/*
 * Teleports the local player when an object tagged "Player" enters this trigger, choosing the
 * target by this portal object's own name. "BoatToHallPortal" picks one of six hall points and
 * both maze portals pick one of four boat points; any other name does nothing. The target is
 * looked up by scene path each time.
 */
using UnityEngine;

public class CRPortal : MonoBehaviour
{

	void Start (){}

	void Update (){}

	/// <summary>
	/// CRPlayer.mInstance is the one moved, not the entering object, so any object tagged "Player"
	/// sends the local player.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			switch (this.gameObject.name) {
			case "BoatToHallPortal":
				CRPlayer.mInstance.transform.position = GetToHallPosition();
				break;
			case "MazeToBoatPortalOne":
				CRPlayer.mInstance.transform.position = GetToBoatPosition();
				break;
			case "MazeToBoatPortalTwo":
				CRPlayer.mInstance.transform.position = GetToBoatPosition();
				break;
			default:
				break;
			}
		}
	}

	Vector3 GetToHallPosition ()
	{
		// Looked up first as the fallback for an unmatched roll, so this path must exist even when
		// another point is chosen.
		Vector3 resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition1").transform.position;
		// The integer Random.Range excludes its maximum, so this gives 1 to 6 and each hall point
		// has a one in six chance.
		int pointNumber = Random.Range (1, 7);
		switch (pointNumber) {
		case 1:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition1").transform.position;
			break;
		case 2:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition2").transform.position;
			break;
		case 3:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition3").transform.position;
			break;
		case 4:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition4").transform.position;
			break;
		case 5:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition5").transform.position;
			break;
		case 6:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToHallPosition/ToHallPosition6").transform.position;
			break;
		default:
			break;
		}
		return resultPosition;
	}

	Vector3 GetToBoatPosition ()
	{
		Vector3 resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToBoatPosition/ToBoatPosition1").transform.position;
		// Gives 1 to 4, so each boat point has a one in four chance.
		int pointNumber = Random.Range (1, 5);
		switch (pointNumber) {
		case 1:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToBoatPosition/ToBoatPosition1").transform.position;
			break;
		case 2:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToBoatPosition/ToBoatPosition2").transform.position;
			break;
		case 3:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToBoatPosition/ToBoatPosition3").transform.position;
			break;
		case 4:
			resultPosition = GameObject.Find ("SpawnPosition/PotalPosition/ToBoatPosition/ToBoatPosition4").transform.position;
			break;
		default:
			break;
		}
		return resultPosition;
	}
}
