		/*
		 * Plays body and hand clips for a player model from its public actionState, read every
		 * frame. Start picks the hand rig and bow fire point for the player's theme and sets clip
		 * speeds. Update starts idle and walk clips when none is playing, plays the attack that
		 * matches the selected weapon, and plays emote clips. Bow attacks also spawn a short-lived
		 * arrow through a delayed coroutine.
		 */
		using System.Collections;
		using System.Collections.Generic;
using UnityEngine;

public class CRMillorPlayerAnimationControl : MonoBehaviour
{
    CRPlayerInfo crPlayerInfo;
	private Animation bodyAnimation;
	private Animation handAnimation;
	public playerActionState actionState;
    CRMillorPlayerWeaponSelect millorPlayerWeaponSelect;
    private float lastfirebowtime = 0.0f;
    public CRPlayerInfo pInfo;
    public GameObject arrow;
    private Transform firePoint;
    private int clipRoll;
	// Use this for initialization
	void Start () {
		bodyAnimation = transform.Find("Capsule/handother").GetComponent<Animation>();
        // Each theme has its own hand rig, and the fire point sits inside that rig's bow.
        if (pInfo.mThemeType == CRThemeType.ThemeDefault)
        {
            firePoint = transform.Find("Capsule/handother/handright/bow/firePoint");
            handAnimation = transform.Find("Capsule/handother/handright").GetComponent<Animation>();
        }
        else if (pInfo.mThemeType == CRThemeType.ThemeChristmas)
        {
            firePoint = transform.Find("Capsule/handother/handrightThemeChristmas/bow/firePoint");
            handAnimation = transform.Find("Capsule/handother/handrightThemeChristmas").GetComponent<Animation>();
        }
        else if (pInfo.mThemeType == CRThemeType.ThemePirate)
        {
            firePoint = transform.Find("Capsule/handother/handrightThemePirate/bow/firePoint");
            handAnimation = transform.Find("Capsule/handother/handrightThemePirate").GetComponent<Animation>();
        }

		// Body and hand get the same speed for each clip, so the two stay in step.
		bodyAnimation["Idle_yotate"].speed = 0.7f;
		handAnimation["Idle_yotate"].speed = 0.7f;
		bodyAnimation["Sitdown"].speed = 0.5f;
		handAnimation["Sitdown"].speed = 0.5f;
		bodyAnimation["Crouch"].speed = 0.5f;
		handAnimation["Crouch"].speed = 0.5f;
		bodyAnimation["Pushup"].speed = 0.25f;
		handAnimation["Pushup"].speed = 0.25f;
		bodyAnimation["Dance"].speed = 0.8f;
		handAnimation["Dance"].speed = 0.8f;
		bodyAnimation["Happy"].speed = 0.25f;
		handAnimation["Happy"].speed = 0.25f;
		bodyAnimation["Hug"].speed = 0.25f;
		handAnimation["Hug"].speed = 0.25f;

        millorPlayerWeaponSelect = this.GetComponent<CRMillorPlayerWeaponSelect>();
        crPlayerInfo = this.GetComponent<CRPlayerInfo>();
        // Starting the bow cooldown here means no arrow spawns in the first 0.5 s after Start.
        lastfirebowtime = Time.time;
	}

	/// <summary>
	/// Spawns the arrow 0.2 s after BowAttack starts, at most one per 0.5 s, checked at spawn time.
	/// It flies at 160 units/s along the player's forward axis and is destroyed after 0.5 s.
	/// </summary>
	IEnumerator delayInitArrow()
	{
        yield return new WaitForSeconds(0.2f);
		if(Time.time - lastfirebowtime > 0.5f)
		{
			lastfirebowtime = Time.time;
			GameObject instantiatedArrow = Instantiate(arrow, firePoint.position, firePoint.rotation) as GameObject;
			instantiatedArrow.rigidbody.velocity = transform.TransformDirection(new Vector3(0, 0, 160));
			Destroy(instantiatedArrow, 0.5f);
		}
	}
    // Update is called once per frame
	void Update() {
		if (actionState == playerActionState.idle)
		{
			// A clip is chosen only when neither idle clip is playing, so each choice lasts a full
			// clip. Random.Range(0, 50) gives 0–49, so Idle_yotate has a 1 in 50 chance.
			if (!bodyAnimation.IsPlaying("Idle") && !bodyAnimation.IsPlaying("Idle_yotate"))
			{
                clipRoll = Random.Range(0, 50);
                if (clipRoll > 0)
                {
                    bodyAnimation.Play("Idle");
                    handAnimation.Play("Idle");
                }
                else
                {
                    bodyAnimation.Play("Idle_yotate");
                    handAnimation.Play("Idle_yotate");
                }
			}
		}
		else if (actionState == playerActionState.walk)
		{
            if (!bodyAnimation.IsPlaying("Walk") && !bodyAnimation.IsPlaying("Walk_obscene"))
			{
                // Robbers get Walk_obscene 1 time in 10, since Range(0, 10) gives 0–9. Cops always
                // use Walk, and any other team starts no clip.
                if (crPlayerInfo.mTeam == CRTeamType.Robber)
                {
                    clipRoll = Random.Range(0, 10); 
                    if (clipRoll > 0)
                    {
                        bodyAnimation.Play("Walk");
                        handAnimation.Play("Walk");
                    }
                    else
                    {
                        bodyAnimation.Play("Walk_obscene");
                        handAnimation.Play("Walk_obscene");
                    }
                }
                if (crPlayerInfo.mTeam == CRTeamType.Cop)
                {
                    bodyAnimation.Play("Walk");
                    handAnimation.Play("Walk");

                }
            }
		}
        else if (actionState == playerActionState.idleattack)
        {
            // While attacking in place, the body keeps the Idle clip and only the hand plays the
            // weapon's attack.
            if(!bodyAnimation.IsPlaying("Idle"))
            {
                bodyAnimation.Play("Idle");
            }

            // weaponSelectName picks the clip: hand uses Attack, bow uses BowAttack plus an arrow,
            // and anything else uses Attack_1.
            if (millorPlayerWeaponSelect.weaponSelectName.Equals("hand"))
            {
                if(!handAnimation.IsPlaying("Attack"))
                {
                    handAnimation.Play("Attack");
                }

            }
            else if(millorPlayerWeaponSelect.weaponSelectName.Equals("bow"))
            {
                // The arrow coroutine starts only when BowAttack is started, not on every frame it
                // plays.
                if (!handAnimation.IsPlaying("BowAttack"))
                {
					handAnimation.Play("BowAttack");
					StartCoroutine(delayInitArrow());

                }
            }
            else
            {
                if (!handAnimation.IsPlaying("Attack_1"))
                {
                    handAnimation.Play("Attack_1");
                }
            }
        }
        else if (actionState == playerActionState.walkattack)
        {

			if(!bodyAnimation.IsPlaying("Walk"))
			{
				bodyAnimation.Play("Walk");
			}
			
		if (millorPlayerWeaponSelect.weaponSelectName.Equals("hand"))
			{
				if(!handAnimation.IsPlaying("Attack"))
				{
					handAnimation.Play("Attack");
				}
			}
		else if(millorPlayerWeaponSelect.weaponSelectName.Equals("bow"))
		{
			if (!handAnimation.IsPlaying("BowAttack"))
			{
				handAnimation.Play("BowAttack");
				StartCoroutine(delayInitArrow());
				
			}
		}
			else 
			{
				if (!handAnimation.IsPlaying("Attack_1"))
				{
					handAnimation.Play("Attack_1");
				}
			}
        }
		else if(actionState == playerActionState.sitDown)
		{
			// Sit down starts only when it is not already playing, while the other emotes below
			// call Play every frame.
			if (!bodyAnimation.IsPlaying("Sitdown"))
			{
				bodyAnimation.Play("Sitdown");
				handAnimation.Play("Sitdown");
			}
		}
		else if(actionState == playerActionState.crouch)
		{
			bodyAnimation.Play("Crouch");
			handAnimation.Play("Crouch");
		}
		else if(actionState == playerActionState.pushup)
		{
			bodyAnimation.Play("Pushup");
			handAnimation.Play("Pushup");
		}
		else if(actionState == playerActionState.dance)
		{
			bodyAnimation.Play("Dance");
			handAnimation.Play("Dance");
		}
		else if(actionState == playerActionState.happy)
		{
			bodyAnimation.Play("Happy");
			handAnimation.Play("Happy");
		}
		else if(actionState == playerActionState.hug)
		{
			bodyAnimation.Play("Hug");
			handAnimation.Play("Hug");
		}
	}
}
