		/*
		 * Moves the local first-person player each frame from the on-screen stick, the ladder
		 * state, jump requests and sprint requests, and keeps a public playerActionState. Chat
		 * commands start emotes: each one sets the state, crossfades a camera clip and starts a
		 * timer coroutine that moves the state on when it ends. Attack and emote timers only
		 * advance the state if it has not changed in the meantime. Movement is built as a
		 * per-second velocity, scaled by deltaTime and passed to the CharacterController. While no
		 * emote or attack runs, the camera eases back to the OldCamera pose.
		 */
		using System.Collections;
		using System.Collections.Generic;
using UnityEngine;

public enum playerActionState
{
	idle,
    idleattack,
    idleattackComplete,
	walk,
    walkattack,
    walkattackComplete,
	crouch,
	sitDown,
	happy,
	jump,
	dance,
	onladder,
	hug,
	pushup,
	crouchComplete,
	sitDownComplete,
	danceComplete,
	pushupComplete,
	hugComplete,
}
public class CRJoyStickController : MonoBehaviour
{
    public static CRJoyStickController mInstance;
    /// <summary>
    /// Base speed in units per second is 3 for robbers and 4.5 for cops; a sprint raises it for 5
    /// s.
    /// </summary>
    float moveSpeed = 3.0f;
    // player climb speed
    public float climbSpeed = 1.0f;
    public float fireRate;
    private bool isJumping = false;
    private UnityEngine.CharacterController charactercontroller;
    private int ctrlBulletNum = 0;

    private AudioSource walksound;
    private float walkTime;

    private Vector3 movement;
    private bool movementflag;
    private CRLadderPlayer ladderPlayer;

    /// <summary>
    /// Starting at -10 keeps Time.time - jumpTime at or above 1, so the timed jump branch stays off
    /// until a jump begins.
    /// </summary>
    private float jumpTime = -10;
    private GameObject mainCamera;
    private Animation mainCameraAnimation;
    private Vector3 lateralMove = Vector3.zero;
    private Vector3 forwardMove = Vector3.zero;
    private Vector3 ladderMovement = Vector3.zero;
    public playerActionState actionState;
	/// <summary>
	/// Public one-shot fire request; Update clears it at the end of the stick branch, so it lasts
	/// until a frame in Play state with a stick uses it.
	/// </summary>
	public bool fireFlag;
	/// <summary>
	/// Rest pose that the main camera eases back to when no emote or attack is running.
	/// </summary>
	private Transform OldCamera;
	private CRPlayerType m_PlayerType;
    
    

    public void Awake()
    {
        mInstance = this;
        walksound = GameObject.Find("PlayerFoot").GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start () {
		charactercontroller = GetComponent<CharacterController>();
		ladderPlayer = GetComponent<CRLadderPlayer>();

		mainCamera = GameObject.FindWithTag("MainCamera");
		mainCameraAnimation = mainCamera.GetComponent<Animation>();
		mainCameraAnimation["PlayerCrouch"].speed *= 0.6f;
        mainCameraAnimation["PlayerDance"].speed *= 0.7f;
        mainCameraAnimation["PlayerHappy"].speed *= 0.53f;
        mainCameraAnimation["PlayerHug"].speed *= 0.53f;
        mainCameraAnimation["PlayerHandup"].speed *= 0.4f;
        mainCameraAnimation["PlayerSitdown"].speed *= 0.666f;

		OldCamera = GameObject.Find("OldCamera").transform;
		m_PlayerType = GetComponent<CRPlayer>().m_Playertype;
        if (m_PlayerType == CRPlayerType.PlayerCop)
        {
            // Cops start at 3 * 1.5 = 4.5, the same base speed StopSprint restores. The team is
            // picked later, in the lobby, so Update follows CRPlayer's type from then on.
            moveSpeed *= 1.5f; 
        }
	}

    void OnEnable()
    {
        InitUIEvent();
    }

    void InitUIEvent()
    {
        // Subscribed on each enable, as OnDisable removes it.
        UIChatDirector.OnGetCommand += new UIChatDirector.GetCommandEventHandler(OnGetCommand);
    }

    void OnDisable()
    {
        UIChatDirector.OnGetCommand -= new UIChatDirector.GetCommandEventHandler(OnGetCommand);
    }

    /// <summary>
    /// Each command sets the emote state, crossfades the matching camera clip and starts a timer
    /// that only moves the state on if that emote is still set. Commands not listed here are
    /// ignored.
    /// </summary>
    void OnGetCommand(CRActionStatus actionstatus)
    {
        Debug.Log("OnGetCommand");
        switch (actionstatus)
        {
            case CRActionStatus.Crouch:
                {
                    Debug.Log("Crouch");
                    actionState = playerActionState.crouch;
                    mainCameraAnimation.CrossFade("PlayerCrouch");
                    StartCoroutine(CrouchOver(0.6f));
                    break;
                }
            case CRActionStatus.Dance:
                {
                    Debug.Log("Dance");
                    actionState = playerActionState.dance;
                    mainCameraAnimation.CrossFade("PlayerDance");
                    StartCoroutine(DanceOver(1.666f));
                    break;
                }
            case CRActionStatus.Happy:
                {
                    Debug.Log("Happy");
                    actionState = playerActionState.happy;
                    mainCameraAnimation.CrossFade("PlayerHappy");
                    StartCoroutine(HappyOver(0.532f));
                    break;
                }
            case CRActionStatus.Hug:
                {
                    Debug.Log("Hug");
                    actionState = playerActionState.hug;
                    mainCameraAnimation.CrossFade("PlayerHug");
                    StartCoroutine(HugOver(0.532f));
                    break;
                }
            case CRActionStatus.PushUp:
                {
                    Debug.Log("PushUp");
                    actionState = playerActionState.pushup;
                    mainCameraAnimation.CrossFade("PlayerHandup");
                    StartCoroutine(PushupOver(0.4f));
                    break;
                }
            case CRActionStatus.SitDown:
                {
                    Debug.Log("SitDown");
                    actionState = playerActionState.sitDown;
                    mainCameraAnimation.CrossFade("PlayerSitdown");
                    StartCoroutine(SitdownOver(0.666f));
                    break;
                }
        }
    }

    void OnDestroy()
    {
        if (this == mInstance)
            mInstance = null;
    }

	// Update is called once per frame
    void Update()
    {
        // A team change resets moveSpeed to the new team's base and drops any sprint boost still
        // running; climbSpeed stays as it is.
        if (m_PlayerType != GetComponent<CRPlayer>().m_Playertype)
        {
            m_PlayerType = GetComponent<CRPlayer>().m_Playertype;
            moveSpeed = m_PlayerType == CRPlayerType.PlayerCop ? 4.5f : 3f;
        }
        // Outside Play nothing moves and the camera is not eased back; clearing isJumping keeps
        // the timed jump from continuing when play resumes.
        if (CRGame.mInstance.m_Gamestate != CRGameState.Play)
        {
            isJumping = false;
            return;
        }
        // A dead player skips all movement and the camera easing, so fireFlag and actionState keep
        // their values.
        if (CRPlayer.mInstance.getLifeState() == CRLifeState.Died)
            return;
        VCAnalogJoystickBase stick = VCAnalogJoystickBase.GetInstance("stick");
        if (stick != null)
        {
            // The stick becomes a normalized world-space direction, then it is scaled by the
            // larger axis magnitude, so speed follows deflection and not direction. Example: stick
            // (1, 1) gives moveSpeed, not 1.41 × moveSpeed; stick (0.3, -0.8) gives 0.8 × 3 = 2.4
            // for a robber.
            movement = transform.TransformDirection(new Vector3(stick.AxisX, 0, stick.AxisY));
            movement.Normalize();
            Vector2 Axis = new Vector2(Mathf.Abs(stick.AxisX), Mathf.Abs(stick.AxisY));
            if (!ladderPlayer.latchedToLadder)
            {
                if (Axis.y > Axis.x && Axis.y > 0)
                {
                    movement *= moveSpeed * Axis.y;
                    actionState = playerActionState.walk;
                }
                else if (Axis.y < Axis.x && Axis.x > 0)
                {
                    movement *= moveSpeed * Axis.x;
                    actionState = playerActionState.walk;
                }
                else if (Axis.y == Axis.x && Axis.x > 0)
                {
                    movement *= moveSpeed * Axis.x;
                    actionState = playerActionState.walk;
                }
                // The movement is already scaled above, so firing only changes the state.
                if (Axis.y > Axis.x && Axis.y > 0 && fireFlag)
                {
                    actionState = playerActionState.walkattack;
                    StartCoroutine(WalkAttackOver(0.333f));
                }
                // The <= lets equal axes count too; both branches start a 0.333 s timer that turns
                // walkattack into walkattackComplete.
                if (Axis.y <= Axis.x && Axis.x > 0 && fireFlag)
                {
                    actionState = playerActionState.walkattack;
                    StartCoroutine(WalkAttackOver(0.333f));
                }
                // Adds 12 units/s upward for this frame only, before the deltaTime scale; this is
                // separate from the timed OnJump jump below.
                if ((Input.GetButton("Jump")) && charactercontroller.isGrounded)
                {
                    movement += new Vector3(0, 12, 0);
                    actionState = playerActionState.jump;
                }
            }
            else
            {
                // On a ladder the climb part runs along climbDirection, sized by |AxisY| and
                // signed by AxisY, so pushing forward climbs and pulling back reverses. The
                // stick's world-space direction is added as lateral motion.
                actionState = playerActionState.onladder;
                Vector3 climbMove = ladderPlayer.climbDirection.normalized;
                climbMove *= Axis.y;
                climbMove *= (stick.AxisY > 0.0f ? 1 : -1);
                lateralMove = new Vector3(stick.AxisX, 0, stick.AxisY);
                lateralMove = transform.TransformDirection(lateralMove);
                ladderMovement = climbMove + lateralMove;
                ladderMovement *= climbSpeed;

            }
            // With the stick centred, emote states, their Complete states and running attacks keep
            // their state; any other state, such as walk, jump or onladder, drops to idle.
            if (Axis.y <= 0.0001f && Axis.x <= 0.0001f
                && actionState != playerActionState.crouch && actionState != playerActionState.dance
                && actionState != playerActionState.hug && actionState != playerActionState.pushup
                && actionState != playerActionState.sitDown && actionState != playerActionState.happy
                && actionState != playerActionState.crouchComplete && actionState != playerActionState.sitDownComplete
                && actionState != playerActionState.hugComplete && actionState != playerActionState.pushupComplete
                && actionState != playerActionState.idleattack && actionState != playerActionState.walkattack)
            {
                actionState = playerActionState.idle;
            }
            // Firing with a centred stick overrides any state, emotes included, and starts the
            // 0.333 s timer to idleattackComplete.
            if (Axis.y <= 0.0001f && Axis.x <= 0.0001f && fireFlag)
            {
                actionState = playerActionState.idleattack;
                StartCoroutine(IdleAttackOver(0.333f));
            }


            // Gravity is added as a velocity on each airborne, off-ladder frame; it does not build
            // up from frame to frame.
            if (!charactercontroller.isGrounded && !ladderPlayer.latchedToLadder)
            {
                movement += Physics.gravity;
            }


            // The PlayerPrefs key OnJump is a one-shot jump request. It is cleared when taken, and
            // a jump starts only when grounded, off a ladder and not already jumping.
            if (!isJumping && PlayerPrefs.GetInt("OnJump", 0) == 1 && charactercontroller.isGrounded && !ladderPlayer.latchedToLadder)
            {
                PlayerPrefs.SetInt("OnJump", 0);
                jumpTime = Time.time;
                isJumping = true;
            }

            // For one second after a jump starts, each step's gravity term cancels the gravity
            // added above while airborne, so vertical motion comes only from the slerped term. It
            // pushes up before 0.5 s and down from 0.5 s, in steps of 0.3, 0.1 and 0.1 s, then
            // 0.1, 0.1 and 0.3 s.
            if (Time.time - jumpTime < 1.0f && isJumping)
            {
                // Requests made during a jump are dropped, not queued.
                if (PlayerPrefs.GetInt("OnJump", 0) == 1)
                {
                    PlayerPrefs.SetInt("OnJump", 0);
                }
                if (Time.time - jumpTime < 0.3f)
                {
                    movement += Vector3.Slerp(new Vector3(0, 3.2f, 0), new Vector3(0, 0, 0), 0.3f) - Physics.gravity;
                }
                else if (Time.time - jumpTime >= 0.3f && Time.time - jumpTime < 0.4f)
                {
                    movement += Vector3.Slerp(new Vector3(0, 2.2f, 0), new Vector3(0, 0, 0), 0.1f) - Physics.gravity;
                }
                else if (Time.time - jumpTime >= 0.4f && Time.time - jumpTime < 0.5f)
                {
                    movement += Vector3.Slerp(new Vector3(0, 0.5f, 0), new Vector3(0, 0, 0), 0.1f) - Physics.gravity;
                }
                else if (Time.time - jumpTime >= 0.5f && Time.time - jumpTime < 0.6f)
                {
                    movement -= Vector3.Slerp(new Vector3(0, 0.5f, 0), new Vector3(0, 0, 0), 0.1f) + Physics.gravity;
                }
                else if (Time.time - jumpTime >= 0.6f && Time.time - jumpTime < 0.7f)
                {
                    movement -= Vector3.Slerp(new Vector3(0, 2.2f, 0), new Vector3(0, 0, 0), 0.1f) + Physics.gravity;
                }
                else
                    movement -= Vector3.Slerp(new Vector3(0, 3.2f, 0), new Vector3(0, 0, 0), 0.3f) + Physics.gravity;
            }

            // Any frame at or after 1 s ends the jump, also when the player was dead or had no stick
            // on the frame the second passed.
            if (Time.time - jumpTime >= 1.0f)
            {
                isJumping = false;
                
            }

            // m_bRun is a one-shot request cleared here. Each request restarts the 5 s StopSprint,
            // so an earlier sprint's timer does not end a later one.
            if (CRInput.mInstance.m_bRun)
            {
                CRInput.mInstance.m_bRun = false;
                if (m_PlayerType == CRPlayerType.PlayerRobber)
                {
                    // Sprint speeds are 5.1 for robbers (base 3) and 6.12 for cops (base 4.5);
                    // ladder steps rise to 0.15 per frame.
                    moveSpeed = 5.1000004f;
                    climbSpeed = 0.15f;
                }
                else if (m_PlayerType == CRPlayerType.PlayerCop)
                {
                    moveSpeed = 6.1200004f;
                    climbSpeed = 0.15f;
                }
                StopCoroutine("StopSprint");
                StartCoroutine("StopSprint",5f);
            }

            // Everything added above is in units per second; this turns it into the displacement
            // for this frame.
            movement *= Time.deltaTime;
            if (actionState == playerActionState.walk || actionState == playerActionState.walkattack)
            {
                // A footstep plays each time walking time passes 0.5 s, about every 31 frames at
                // 60 fps; the count is kept when walking stops.
                walkTime += Time.deltaTime;

                if (walkTime > 0.5f)
                {
                    walksound.Play();
                    walkTime = 0.0f;
                }
            }

            if (actionState == playerActionState.onladder)
            {
                charactercontroller.Move(ladderMovement);
            }
            else
            {
                charactercontroller.Move(movement);
            }

			// Clears the fire request once it has set the attack state.
			fireFlag = false;
        }
		// Outside emotes and attacks the camera covers 3 × deltaTime of the remaining gap toward
		// OldCamera each frame, about 5% at 60 fps. This also runs on frames with no stick.
		if (actionState != playerActionState.crouch && actionState != playerActionState.dance
           && actionState != playerActionState.hug && actionState != playerActionState.pushup
           && actionState != playerActionState.sitDown && actionState != playerActionState.happy
           && actionState != playerActionState.crouchComplete && actionState != playerActionState.sitDownComplete
           && actionState != playerActionState.hugComplete && actionState != playerActionState.pushupComplete
           && actionState != playerActionState.idleattack && actionState != playerActionState.walkattack)
        {
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, OldCamera.position, 3 * Time.deltaTime);
			mainCamera.transform.rotation = Quaternion.Lerp(mainCamera.transform.rotation, OldCamera.rotation, 3 * Time.deltaTime);



        }
    }

    IEnumerator CrouchOver(float ActionTime)
    {
        // Waits two frames less than the clip time, judged by the current deltaTime, so the state
        // changes just before the clip ends.
        yield return new WaitForSeconds(ActionTime - 2 * Time.deltaTime);
        // Crouch, push-up, hug and sit down move to a Complete state, while dance and happy go
        // straight to idle; a state replaced by movement or another action is left alone.
        if (actionState == playerActionState.crouch)
            actionState = playerActionState.crouchComplete;
    }

    IEnumerator DanceOver(float ActionTime)
    {
        yield return new WaitForSeconds(ActionTime - 2 * Time.deltaTime);
        if (actionState == playerActionState.dance)
            actionState = playerActionState.idle;
    }

    IEnumerator HappyOver(float ActionTime)
    {
        yield return new WaitForSeconds(ActionTime - 2 * Time.deltaTime);
        if (actionState == playerActionState.happy)
            actionState = playerActionState.idle;
    }

    IEnumerator PushupOver(float ActionTime)
    {
        yield return new WaitForSeconds(ActionTime - 2 * Time.deltaTime);
        if (actionState == playerActionState.pushup)
            actionState = playerActionState.pushupComplete;
    }

    IEnumerator HugOver(float ActionTime)
    {
        yield return new WaitForSeconds(ActionTime - 2 * Time.deltaTime);
        if (actionState == playerActionState.hug)
            actionState = playerActionState.hugComplete;
    }

    IEnumerator SitdownOver(float ActionTime)
    {
        yield return new WaitForSeconds(ActionTime - 2 * Time.deltaTime);
        if (actionState == playerActionState.sitDown)
            actionState = playerActionState.sitDownComplete;
    }

    IEnumerator IdleAttackOver(float AttackTime)
    {
        // Attack timers wait the full time, with no frame offset.
        yield return new WaitForSeconds(AttackTime);
        if (actionState == playerActionState.idleattack)
            actionState = playerActionState.idleattackComplete;
    }

    IEnumerator WalkAttackOver(float AttackTime)
    {
        yield return new WaitForSeconds(AttackTime);
        if (actionState == playerActionState.walkattack)
            actionState = playerActionState.walkattackComplete;
    }

    /// <summary>
    /// Started by name, so StopCoroutine("StopSprint") can cancel a pending one. After the wait it
    /// restores the team's base speed and a 0.1 climb speed; any type other than robber gets the
    /// cop speed.
    /// </summary>
    IEnumerator StopSprint(float SprintTime)
    {
        yield return new WaitForSeconds(SprintTime);
        if (m_PlayerType == CRPlayerType.PlayerRobber)
        {
            moveSpeed = 3f;
            climbSpeed = 0.1f;
        }
        else
        {
            moveSpeed = 4.5f;
            climbSpeed = 0.1f;
        }
    }

}
