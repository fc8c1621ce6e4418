/*
 * Shows one multiplayer room as an entry in a selectable list and joins that room when clicked.
 * Once mRoomInfo is assigned, Update fills the map title, room name and map sprite a single time,
 * then rewrites the player count label on every frame. The scene name in the room's "map" custom
 * property is turned into a display title and a sprite name. A click hands the room to
 * MultiplayerSelectDirector.
 */
using UnityEngine;
using System.Collections.Generic;

public class CNRRoomInfo : MonoBehaviour {
#region members
	public RoomInfo mRoomInfo;
	public bool toBeDestroyed = false;
	public bool hasBeenSetted = false;


	public string mapName;
	public string roomName;
	public int playerCount;
	public UILabel mapNameLabel;
	public UILabel PlayerNumberLabel;
	public UILabel roomNameLabel;
	public UISprite mapLogoSprite;
#endregion
	

 	static Dictionary<string,int> mapMaxNumDict;
	static Dictionary<string,int> mapPlayerNumDict;
	
	CNRRoomInfo (RoomInfo room)
	{
		mRoomInfo = room;
	}
	
	
	/// <summary>
	/// Known scene names map to display titles; any other name, such as "CRScene4_1", is returned
	/// unchanged.
	/// </summary>
	public string GetRealmapName(string sceneName)
	{
		switch (sceneName) {
			case "CRScene1_1":
				return "West Prison";
			case "CRScene2_1":
				return "Christmas Prison";
			case "CRScene3_1":
				return "Pirate Ship";
			default:
				return sceneName;
		}
	}
	
	

	/// <summary>
	/// Uses the same keys as GetRealmapName; an unknown scene name is used as the sprite name
	/// itself.
	/// </summary>
	public string GetRealmapSpriteName (string sceneName)
	{
		switch (sceneName) {
			case "CRScene1_1":
				return "map_1";
			case "CRScene2_1":
				return "map_2";
			case "CRScene3_1":
				return "map_3";
			default:
				return sceneName;
		}
	}
	
	
	
	
	
	
	
	// Use this for initialization
	void Start () {
		// Needs an object named "View Camera" that has a UIDraggableCamera, so dragging this entry
		// can scroll the view.
		this.gameObject.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("View Camera").GetComponent<UIDraggableCamera>();
	}
	
	// Update is called once per frame
	void Update () {
		if(toBeDestroyed){
			
		}
		// hasBeenSetted keeps the fixed labels from being rebuilt each frame; the "map" property
		// must hold a string.
		if(mRoomInfo != null && hasBeenSetted == false){
			mapNameLabel.text = GetRealmapName((string)mRoomInfo.customProperties["map"]);
			roomNameLabel.text = mRoomInfo.name;
			mapLogoSprite.spriteName = GetRealmapSpriteName((string) mRoomInfo.customProperties["map"]);
			mapLogoSprite.MarkAsChanged();
			hasBeenSetted = true;
		}
		if(mRoomInfo != null){
			// Refreshed every frame because playerCount can change; with playerCount 3 and
			// maxPlayers 8 the label reads "3/8".
			PlayerNumberLabel.text = playerCount + "/" + mRoomInfo.maxPlayers;
		}
	}
	
	
	void OnClick(){
		// A disabled entry ignores clicks.
		if (!this.enabled)
		{
			return;
		}
		MultiplayerSelectDirector.mInstance.WWJoinRoomNStart(mRoomInfo);
	}
	
}
