using UnityEngine;

/// <summary>
/// On the local player: latched to a ladder while it overlaps the trigger of a visible CRLadder.
/// CRJoyStickController then climbs along climbDirection, the ladder's up.
/// </summary>
public class CRLadderPlayer : MonoBehaviour {

	public bool latchedToLadder;
	public Vector3 climbDirection;

	private CRLadder m_Ladder;

	void OnTriggerEnter(Collider other)
	{
		CRLadder ladder = other.GetComponent<CRLadder>();
		if (ladder != null)
		{
			m_Ladder = ladder;
			Latch();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (m_Ladder != null && other.GetComponent<CRLadder>() == m_Ladder)
		{
			m_Ladder = null;
			Latch();
		}
	}

	// A ladder hidden again (the room's state) lets go even without a trigger exit.
	void Update()
	{
		Latch();
	}

	void Latch()
	{
		latchedToLadder = m_Ladder != null && m_Ladder.isVisible;
		if (latchedToLadder)
		{
			climbDirection = m_Ladder.transform.up;
		}
	}
}
