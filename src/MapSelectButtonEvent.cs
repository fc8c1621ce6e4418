/*
 * Turns a UI click into an action chosen by the ButtonName set on each button: loading a FreeRun
 * scene, swapping the guide and select panels, flipping guide pages, or calling the matching
 * method on MultiplayerSelectDirector's static instance. Scene objects are reached by name through
 * GameObject.Find, so those names must exist in the loaded scene. Guide paging keeps no counter of
 * its own and reads the current page from the shown texture's name. The multiplayer cases rely on
 * MultiplayerSelectDirector.mInstance being set while the button can be clicked.
 */
using System;
using UnityEngine;
public class MapSelectButtonEvent : MonoBehaviour
{
	/// <summary>
	/// Nil, WWJoin and WWRoomListBack reach no action in OnClick.
	/// </summary>
	public enum ButtonName
	{
		Nil,
		FreeRun3,
		FreeRun4,
		Guide,
		GuideBack,
		GuidePre,
		GuideNext,
		ChoiceBack,
		LocalChoice,
		WorldWideChoice,
		LocalBack,
		WorldWideBack,
		WWJoin,		//worldwide page
		WWCreate,
		WWRoomListBack,
		WWRoomCreateBack,
		WWMapPre,
		WWMapNext,
		WWMaxNumAdd,
		WWMaxNumSub,
		WWStart,
		LWFMapPre,
		LWFMapNext,
		LWFStart,
		WWMaxTimeAdd,
		WWMaxTimeSub,
	}

	/// <summary>
	/// Guide pages in order, so element 0 is page 1. Each texture name needs the page number after
	/// its first underscore, and paging only ever uses elements 0 and 1.
	/// </summary>
	public Texture2D[] mGuideTexture;

	public MapSelectButtonEvent.ButtonName buttonName;

	private void OnClick()
	{
		// A disabled component ignores clicks.
		if (!base.enabled)
		{
			return;
		}
		switch (this.buttonName)
		{
		case MapSelectButtonEvent.ButtonName.FreeRun3:
			// GameObject.Find returns null when no object has this name, so a scene without
			// LoadingLabel throws here before the level loads.
			GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "LOADING...";
			Application.LoadLevel("FreeRun3");
			break;
		case MapSelectButtonEvent.ButtonName.FreeRun4:
			GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "LOADING...";
			Application.LoadLevel("FreeRun4");
			break;
		case MapSelectButtonEvent.ButtonName.Guide:
			// Besides switching which panel is enabled, the two panels trade z values: the shown
			// panel goes to -1 and the hidden one to 1.
			GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = true;
			GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = false;
			GameObject.Find("Panel(Guide)").transform.position = new Vector3(GameObject.Find("Panel(Guide)").transform.position.x, GameObject.Find("Panel(Guide)").transform.position.y, -1f);
			GameObject.Find("Panel(Select)").transform.position = new Vector3(GameObject.Find("Panel(Select)").transform.position.x, GameObject.Find("Panel(Select)").transform.position.y, 1f);
			break;
		case MapSelectButtonEvent.ButtonName.GuideBack:
			// Mirror of Guide: the select panel is enabled again and takes z -1.
			GameObject.Find("Panel(Guide)").GetComponent<UIPanel>().enabled = false;
			GameObject.Find("Panel(Select)").GetComponent<UIPanel>().enabled = true;
			GameObject.Find("Panel(Guide)").transform.position = new Vector3(GameObject.Find("Panel(Guide)").transform.position.x, GameObject.Find("Panel(Guide)").transform.position.y, 1f);
			GameObject.Find("Panel(Select)").transform.position = new Vector3(GameObject.Find("Panel(Select)").transform.position.x, GameObject.Find("Panel(Select)").transform.position.y, -1f);
			break;
		case MapSelectButtonEvent.ButtonName.ChoiceBack:
			MultiplayerSelectDirector.mInstance.ChoiceBack();
			break;
		case MapSelectButtonEvent.ButtonName.GuidePre:
{
			string textureName = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
            // The page number is the text after the first underscore, for example "guide_2" gives
            // 2. A name with no underscore or a non-numeric part throws.
            int page = int.Parse(textureName.Split(new char[]{'_'})[1]);
			// With two pages this step toggles: page 1 wraps to 2, and page 2 drops to 1.
			if (page == 1)
			{
				page = 2;
			}
			else
			{
				page--;
			}
			// The page number minus one is the array index; MarkAsChanged makes the widget redraw
			// with the new texture.
			GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture = this.mGuideTexture[page - 1];
			GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();
			break;
}
		case MapSelectButtonEvent.ButtonName.GuideNext:
{
			string textureName = GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture.name;
            int page = int.Parse(textureName.Split(new char[]{'_'})[1]);
			// Mirror of GuidePre: page 2 wraps to 1, and page 1 becomes 2.
			if (page == 2)
			{
				page = 1;
			}
			else
			{
				page++;
			}
			GameObject.Find("GuideTexture").GetComponent<UITexture>().mainTexture = this.mGuideTexture[page - 1];
			GameObject.Find("GuideTexture").GetComponent<UITexture>().MarkAsChanged();
			break;
}
		case MapSelectButtonEvent.ButtonName.LocalChoice:
			// The Local and WorldWide choices share ToSubScene and differ only in the sub-scene
			// value passed.
			MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.Local);
			break;
		case MapSelectButtonEvent.ButtonName.WorldWideChoice:
			MultiplayerSelectDirector.mInstance.ToSubScene(MSD_SubScene.WorldWide);
			break;
		case MapSelectButtonEvent.ButtonName.LocalBack:
			MultiplayerSelectDirector.mInstance.LocalBack();
			break;
		case MapSelectButtonEvent.ButtonName.WorldWideBack:
			MultiplayerSelectDirector.mInstance.WorldwideBack();
			break;
		// These two buttons are matched but do nothing.
		case MapSelectButtonEvent.ButtonName.WWJoin:
			break;
		case MapSelectButtonEvent.ButtonName.WWRoomListBack:
			break;
		case MapSelectButtonEvent.ButtonName.WWRoomCreateBack:
			// Backing out of room creation returns to the room choice view inside WorldWide.
			MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomChoice);
			break;
		case MapSelectButtonEvent.ButtonName.WWMapPre:
			MultiplayerSelectDirector.mInstance.ToWWPreMap();
			break;
		case MapSelectButtonEvent.ButtonName.WWMapNext:
			MultiplayerSelectDirector.mInstance.ToWWNextMap();
			break;
		case MapSelectButtonEvent.ButtonName.WWMaxNumAdd:
			MultiplayerSelectDirector.mInstance.WWMaxPlayersAdd();
			break;
		case MapSelectButtonEvent.ButtonName.WWMaxNumSub:
			MultiplayerSelectDirector.mInstance.WWMaxPlayersSub();
			break;
		case MapSelectButtonEvent.ButtonName.WWMaxTimeAdd:
			MultiplayerSelectDirector.mInstance.WWMaxTimeAdd();
			break;
		case MapSelectButtonEvent.ButtonName.WWMaxTimeSub:
			MultiplayerSelectDirector.mInstance.WWMaxTimeSub();
			break;
		case MapSelectButtonEvent.ButtonName.WWStart:
			// Room creation and game start happen in one director call.
			MultiplayerSelectDirector.mInstance.WWCreateRoomNStart();
			break;
		case MapSelectButtonEvent.ButtonName.WWCreate:
			MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomCreate);
			break;
		case MapSelectButtonEvent.ButtonName.LWFMapPre:
			MultiplayerSelectDirector.mInstance.ToLWFPreMap();
			break;
		case MapSelectButtonEvent.ButtonName.LWFMapNext:
			MultiplayerSelectDirector.mInstance.ToLWFNextMap();
			break;
		case MapSelectButtonEvent.ButtonName.LWFStart:
			MultiplayerSelectDirector.mInstance.LWFStart();
			break;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
