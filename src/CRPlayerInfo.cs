using UnityEngine;

/// <summary>
/// A player's state as the room shares it. On the local player CRPlayer writes it and the
/// multiplayer manager sends it; on each remote avatar the manager fills it and CRCop, CRRobber
/// and the others read it.
/// </summary>
public class CRPlayerInfo : MonoBehaviour {

	public string mId = string.Empty;
	public string mNickName = string.Empty;
	public int mHp = 100;
	public CRSurvivalStatus mStatus;
	public Vector3 mPosition;
	public Quaternion mBodyRotation = Quaternion.identity;
	public CRActionStatus mActionStatus;
	public CRHandheldStatus mWeaponType;
	public CRTeamType mTeam;
	public CRThemeType mThemeType;
	public string mSkinName = string.Empty;
	public bool mCaptainReady;
	public bool mPilotReady;
	public CRConnectStatus mConnnectStatus;
	// 0 win, 1 lose; any other value is no result yet (CRGame shows none).
	public int mWinOrLose = -1;
	public CRServerOrClient mServerOrClient;
	public CRGameOverAnimationType mGameOverAnimationtType;
}
