/*
 * Animates two objects, chosen by name, from shared ready flags: "duo" spins while the pilot is
 * ready, and "k" switches between two stored rotations according to the captain flag, checked
 * every 15th frame.
 */
using UnityEngine;

public class CRRotation : MonoBehaviour {
    Quaternion m_UpRotation;
    Quaternion m_DownRotation;
    float rotateSpeed = 190.0f;
	// Use this for initialization
	void Start () {
        Init();
	}
    /// <summary>
    /// Records the starting rotation as up, turns 90° about local z to capture down, then restores
    /// up so the object starts unchanged.
    /// </summary>
    void Init()
    {
        m_UpRotation = this.transform.rotation;
        this.transform.Rotate(0,0,90);
        m_DownRotation = transform.rotation;
        this.transform.rotation = m_UpRotation;
    }
	// Update is called once per frame
	void Update () {
        if (CRMultiplayerManager.mInstance.myPlayerInfo.mPilotReady || CRPlayer.mInstance.m_PilotReady)
        {
            if (this.gameObject.name == "duo")
            {
                // 190 × 0.25 = 47.5 degrees per second about local x.
                transform.Rotate(rotateSpeed * Time.deltaTime * 0.25f, 0, 0);
            }
        }
		
        // The captain flag is sampled only on frames divisible by 15, so "k" can lag a change by
        // up to 14 frames.
        if (Time.frameCount % 15 == 0 && this.gameObject.name == "k"){
            if (CRMultiplayerManager.mInstance.myPlayerInfo.mCaptainReady || CRPlayer.mInstance.m_CaptainReady)
            {
                transform.rotation = m_DownRotation;
            }
            else
            {
                transform.rotation = m_UpRotation;
            }
        }
	}
}
