/*
 * Drives the in-game HUD. Run, transmit and bomb presses are raised as static events for outside
 * listeners, while jump only writes a PlayerPrefs flag. The sprint potion has two states held in
 * canUsingSprintPotion: opening a potion spends one from GrowthManagerKit and arms it, and using
 * it raises OnRun and starts a 300-second countdown that Update draws as a draining fill. When the
 * countdown ends the potion is armed again.
 */
using UnityEngine;
using System.Collections;

public class UICRSceneDirector : MonoBehaviour 
{
	public delegate void RunEventHandler();
	public delegate void TransmitEventHandler();
	public delegate void JumpEventHandler();
	public delegate void BombEventHandler();
	
	/// <summary>
	/// The events are static, so listeners subscribe without needing a reference to this object.
	/// </summary>
	public static event RunEventHandler OnRun;
	public static event TransmitEventHandler OnTransmit;
	public static event JumpEventHandler OnJump;
	public static event BombEventHandler OnBomb;
	
	public AudioClip[] potionClips;
	
	public static UICRSceneDirector mInstance;
	
	public UIImageButton usingPotionBtn;
	public UIImageButton openPotionBtn;
	public UISprite usingPotionFrontSprite;
	public UILabel potionNumLabel;
	private int curSprintPotionNum;
	/// <summary>
	/// Seconds elapsed in the current 300-second countdown.
	/// </summary>
	private float originTime;
	/// <summary>
	/// False during the countdown and at scene start, since it defaults to false. True once a
	/// potion is opened and until it is used.
	/// </summary>
	private bool canUsingSprintPotion;
	public GameObject tapUsePotionTip;
	public GameObject tapOpenPotionTip;
	private bool isTapTipAnimating;
	
	public UILabel bombNumLabel;
	public UIImageButton bombBtn;
	public UIImageButton transmitBtn;
	
	public void GenRunEvent()
	{
		// With no subscribers the event is null, and invoking it would throw.
		if(OnRun != null)
		{
			OnRun();
		}
	}
	
	public void GenTransmitEvent()
	{
		if(OnTransmit != null)
		{
			OnTransmit();
		}
	}

	public void GenJumpEvent()
	{
		if(OnJump != null)
		{
			OnJump();
		}
	}
	
	public void GenBombEvent()
	{
		if(OnBomb != null)
		{
			OnBomb();
		}
	}
	
	public void ShowTransmitBtnEvent(bool show)
	{
		if(transmitBtn != null)
		{
			transmitBtn.gameObject.SetActive(show);
		}
	}
	
	public void UpdateBombNum(int bombNum)
	{
		Debug.Log("UpdateBombNum: " + bombNum);
		
		// A count of 0 or less hides the button and leaves the label as it was.
		if(bombNum > 0)
		{
			bombBtn.gameObject.SetActive(true);
			
			bombNumLabel.text = bombNum.ToString();
		}
		else
		{
			bombBtn.gameObject.SetActive(false);
		}
	}

	public void OpenOnePotionBtnPressed()
	{
		// On failure, clip 0 plays and a tip shows for one second.
		if(GrowthManagerKit.UseOneSprintPotion())
		{
			audio.PlayOneShot(potionClips[1]);
			
			curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();
			// A negative count is only logged, and the label keeps its old value.
			if(curSprintPotionNum >= 0) 
			{
				potionNumLabel.text = curSprintPotionNum.ToString();
			}
			else
			{
				Debug.Log("CurSprintPotionNum < 0 Error");
			}
			
			usingPotionFrontSprite.alpha = 0.0f;
			// The open button stays disabled while a potion is armed, so a second one can't be
			// spent.
			openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
			canUsingSprintPotion = true; 
		}
		else
		{
			audio.PlayOneShot(potionClips[0]);
			
			tapOpenPotionTip.SetActive(true);
			StartCoroutine(HideTapOpenPotionTip(1.0f));
		}
	}
	
	public void UsingPotionBtnPressed()
	{
		if(canUsingSprintPotion)
		{
			audio.PlayOneShot(potionClips[2]);
			
			originTime = 0.0f; 
			openPotionBtn.GetComponent<UIImageButton>().isEnabled = true;
			usingPotionFrontSprite.GetComponent<UISprite>().fillAmount = 1.0f;
			usingPotionFrontSprite.alpha = 1.0f;
			canUsingSprintPotion = false;    
			// OnRun fires after the countdown has been reset.
			GenRunEvent();
		}
		else
		{
			audio.PlayOneShot(potionClips[0]);
			
			tapUsePotionTip.SetActive(true);
			StartCoroutine(HideTapUsePotionTip(1.0f));
		}
	}
	
	public void TransmitBtnPressed()
	{
		GenTransmitEvent();
	}
	
	public void BombBtnPressed()
	{
		GenBombEvent();
	}
	
	public void JumpBtnPressed()
	{
		// Raises no event, and OnJump is never fired here; the flag is left for whatever reads
		// that key.
		PlayerPrefs.SetInt("OnJump", 1);
	}

	private void SetUsingPotionFrontSpriteFillAmount() 
	{
		if(originTime < 300.0f) 
		{
			originTime += Time.deltaTime;
			// The fill drains linearly, for example 75 s elapsed gives 1 - 75/300 = 0.75.
			usingPotionFrontSprite.GetComponent<UISprite>().fillAmount = 1.0f - originTime/300.0f;
		}
		else
		{
			// When the countdown ends the potion is usable again without opening another.
			originTime = 0.0f;
			openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
			usingPotionFrontSprite.alpha = 0.0f; 
			canUsingSprintPotion = true; 
		}
	}
	
	// Use this for initialization
	void Awake() 
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	void Start() 
	{
		curSprintPotionNum = GrowthManagerKit.GetCurSprintPotionNum();
		if(curSprintPotionNum >= 0) 
		{
			potionNumLabel.text = curSprintPotionNum.ToString();
		}
		else
		{
			Debug.Log("CurSprintPotionNum < 0 Error");
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		// While armed, each frame holds the timer at zero and keeps the open button disabled.
		if(!canUsingSprintPotion) 
		{
			SetUsingPotionFrontSpriteFillAmount();
		}
		else
		{
			originTime = 0.0f;
			openPotionBtn.GetComponent<UIImageButton>().isEnabled = false;
			usingPotionFrontSprite.alpha = 0.0f; 
		}
	}
	
	public void ShowTapTip()
	{
		tapUsePotionTip.SetActive(true);
	}
	
	public void HideTapTip()
	{
		tapUsePotionTip.SetActive(false);
	}
	
	IEnumerator HideTapOpenPotionTip(float seconds)
	{
		// Waits the given time without blocking before hiding the tip.
		yield return new WaitForSeconds(seconds);
		tapOpenPotionTip.SetActive(false);
	}
	
	IEnumerator HideTapUsePotionTip(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		tapUsePotionTip.SetActive(false);
	}
}
