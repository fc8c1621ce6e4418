using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The worldwide room list of MultiplayerSelect. It connects to the room server on start (and
/// again while the list shows without a connection, e.g. after a timeout); while outside a room
/// and shown, it keeps one CNRRoomInfo entry per listed room of this game version under
/// roomListRoot, in a column. Tapping an entry joins (CNRRoomInfo.OnClick).
/// Set in the scene: roomEntryPrefab (carries CNRRoomInfo), roomListRoot (under the scroll view);
/// the list's camera is found by its name "View Camera".
/// </summary>
public class CNRConnectMenu : Photon.MonoBehaviour
{
	public GameObject roomEntryPrefab;
	public Transform roomListRoot;

	const float ENTRY_HEIGHT = 80f;
	const float CONNECT_RETRY_TIME = 5f;

	List<CNRRoomInfo> mRoomObjs = new List<CNRRoomInfo>();
	Transform mViewCamera;
	Vector3 mViewCameraStartPos;
	float mNextConnectTime;

	void Start()
	{
		FindViewCamera();
		Connect();
	}

	void Connect()
	{
		mNextConnectTime = Time.time + CONNECT_RETRY_TIME;
		if (!PhotonNetwork.connected)
		{
			PhotonNetwork.playerName = UserDataKit.GetMyNickName();
			PhotonNetwork.ConnectUsingSettings(UserDataController.GetStrVersion());
		}
	}

	void FindViewCamera()
	{
		if (mViewCamera != null)
		{
			return;
		}
		GameObject cam = GameObject.Find("View Camera");
		if (cam != null)
		{
			mViewCamera = cam.transform;
			mViewCameraStartPos = mViewCamera.localPosition;
		}
	}

	void Update()
	{
		FindViewCamera();
		if (!roomListRoot.gameObject.activeInHierarchy)
		{
			return;
		}
		if (!PhotonNetwork.connected)
		{
			if (Time.time >= mNextConnectTime)
			{
				Connect();
			}
		}
		else if (PhotonNetwork.room == null)
		{
			RefreshRoomObjs();
		}
	}

	void OnDisconnectedFromPhoton()
	{
		RemoveAllRoomObjs();
	}

	/// <summary>
	/// Entries of rooms that are gone go, the others take the room's latest info and count, new
	/// rooms get an entry at the end; then the column is laid out again.
	/// </summary>
	void RefreshRoomObjs()
	{
		RoomInfo[] rooms = PhotonNetwork.GetRoomList();
		if (rooms == null)
		{
			return;
		}
		string version = UserDataController.GetStrVersion();
		for (int i = mRoomObjs.Count - 1; i >= 0; i--)
		{
			RoomInfo room = FindRoom(rooms, version, mRoomObjs[i].roomName);
			if (room == null)
			{
				Destroy(mRoomObjs[i].gameObject);
				mRoomObjs.RemoveAt(i);
			}
			else
			{
				mRoomObjs[i].mRoomInfo = room;
				mRoomObjs[i].playerCount = room.playerCount;
			}
		}
		foreach (RoomInfo room in rooms)
		{
			if (IsListed(room, version) && FindRoomObj(room.name) == null)
			{
				GameObject go = Instantiate(roomEntryPrefab, roomListRoot.position, roomListRoot.rotation) as GameObject;
				go.transform.parent = roomListRoot;
				go.transform.localScale = Vector3.one;
				CNRRoomInfo entry = go.GetComponent<CNRRoomInfo>();
				entry.mRoomInfo = room;
				entry.roomName = room.name;
				entry.mapName = (string)room.customProperties["map"];
				entry.playerCount = room.playerCount;
				mRoomObjs.Add(entry);
			}
		}
		for (int i = 0; i < mRoomObjs.Count; i++)
		{
			mRoomObjs[i].transform.localPosition = new Vector3(0f, -i * ENTRY_HEIGHT, 0f);
		}
	}

	bool IsListed(RoomInfo room, string version)
	{
		return room.customProperties != null && (room.customProperties["version"] as string) == version;
	}

	RoomInfo FindRoom(RoomInfo[] rooms, string version, string name)
	{
		foreach (RoomInfo room in rooms)
		{
			if (room.name == name && IsListed(room, version))
			{
				return room;
			}
		}
		return null;
	}

	CNRRoomInfo FindRoomObj(string name)
	{
		foreach (CNRRoomInfo entry in mRoomObjs)
		{
			if (entry.roomName == name)
			{
				return entry;
			}
		}
		return null;
	}

	public void RemoveAllRoomObjs()
	{
		foreach (CNRRoomInfo entry in mRoomObjs)
		{
			Destroy(entry.gameObject);
		}
		mRoomObjs.Clear();
	}

	public void ResetViewCameraPos()
	{
		if (mViewCamera != null)
		{
			mViewCamera.localPosition = mViewCameraStartPos;
		}
	}
}
