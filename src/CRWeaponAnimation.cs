/*
 * Declares animation clip names for idle, reload, fire, take-in and take-out, two playback speeds,
 * and player and model references; Awake has an empty body.
 */
using System.Timers;
using UnityEngine;
using Holoville.HOTween;

public class CRWeaponAnimation : MonoBehaviour
{
    private string PlayThis;
    private GameObject player;
    private GameObject qiang1;

    private string Idle = "Idle";
    private string Reload = "Reload";
    private string Shoot = "Fire";
    private string TakeIn = "TakeIn";
    private string TakeOut = "TakeOut"; 	
    private float FireAnimationSpeed = 1f;
    private float TakeInOutSpeed = 1f;
	
    void Awake()
    {
    }
}
