using UnityEngine;

/// <summary>
/// The store's buy buttons; buttonName, set in the inspector, picks the pack that
/// UIStoreDirector.BuyBtnPressed buys.
/// </summary>
public class UIStoreBtnEvent : MonoBehaviour {

	public enum ButtonName
	{
		Nil,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Store_ChristmasPack,
		Store_PotionpackBig,
		Store_PotionpackSmall,
		Store_PiratePack,
	}

	public ButtonName buttonName;

	void OnClick()
	{
		// NGUI sends OnClick by message, so it arrives even while this component is disabled. Nil
		// buys nothing.
		if(!enabled || buttonName == ButtonName.Nil) return;

		UIStoreDirector.mInstance.BuyBtnPressed(buttonName);
	}
}
