/*
 * Mirrors the store director's purchase status into this object's UILabel. Once a success or
 * failure has shown for over 6 seconds, it resets the status to Nil and the label color to white.
 */
using UnityEngine;

public class PuchaseStausLabel : MonoBehaviour 
{
		
	float fTime = 0f;
	// Use this for initialization
	void Start () 
	{	
		
	}

	// Update is called once per frame
	void Update () 
	{	
		if(UIStoreDirector.mInstance.purchaseStaus == UIStoreDirector.PurchaseStaus.Failed
		|| UIStoreDirector.mInstance.purchaseStaus == UIStoreDirector.PurchaseStaus.Successful)
		{
			// The timer advances only during Successful or Failed, so the result text stays for
			// about 6 s before the Nil case clears it.
			fTime += Time.deltaTime;
			if(fTime > 6f)
			{
				UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Nil;
				fTime = 0;
				gameObject.GetComponent<UILabel>().color = Color.white; 
			}
		}
		switch(UIStoreDirector.mInstance.purchaseStaus)
		{
		case UIStoreDirector.PurchaseStaus.Processing: gameObject.GetComponent<UILabel>().text = "Purchase processing..." ; break ;
		case UIStoreDirector.PurchaseStaus.Successful: gameObject.GetComponent<UILabel>().text = "Purchase successful!"; break ;
		// Failure text appends the store's error and turns red; the color returns to white only at
		// the 6 s reset.
		case UIStoreDirector.PurchaseStaus.Failed: gameObject.GetComponent<UILabel>().text = "Purchase failed : " + UIStoreDirector.mInstance.purchaseError;
			gameObject.GetComponent<UILabel>().color = Color.red;
			break;
		case UIStoreDirector.PurchaseStaus.Nil: gameObject.GetComponent<UILabel>().text = string.Empty; break ;
		default: break;
		}
	}
}
