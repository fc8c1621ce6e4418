/*
 * Picks a random robber spawn point from twenty scene objects under "SpawnPosition", and exposes
 * the component through a static instance.
 */
using UnityEngine;

/// <summary>
/// CRSpwan 完成比赛进行中,出生点的设置
/// </summary>
public class CRSpwan : MonoBehaviour 
{
    public static CRSpwan mInstance;
	// Use this for initialization
    void Awake()
    {
        // The last instance to wake wins. OnDestroy clears the field only if it still points here,
        // so destroying an older copy does not wipe a newer one.
        mInstance = this;
    }
	void Start () 
    {
		
	}
	
	void OnDestroy()
	{
		if( mInstance == this)
		{
			mInstance = null;
		}
	}
	// Update is called once per frame
	void Update () 
    {
        if (CRGame.mInstance.m_Gamestate == CRGameState.InGame)
        {
            
        }
	}
    /// <summary>
    /// 获取机车的出生位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSpawnRobberPosition()
    {
        Vector3 vret = Vector3.zero;
        // Integer Random.Range excludes its upper bound, so irandom is 1 to 20, each equally
        // likely. For example, 7 resolves to "SpawnPosition/Position7".
        int irandom = UnityEngine.Random.Range(1, 21);
		// Each branch looks its object up by path at call time with GameObject.Find, which skips
		// inactive objects. A missing or inactive PositionN therefore ends in a null reference.
		switch(irandom)
		{
		case 1:vret = GameObject.Find("SpawnPosition/Position1").transform.position;
			break;
		case 2:vret = GameObject.Find("SpawnPosition/Position2").transform.position;
			break;
		case 3:vret = GameObject.Find("SpawnPosition/Position3").transform.position;
			break;
		case 4:vret = GameObject.Find("SpawnPosition/Position4").transform.position;
			break;
		case 5:vret = GameObject.Find("SpawnPosition/Position5").transform.position;
			break;
		case 6:vret = GameObject.Find("SpawnPosition/Position6").transform.position;
			break;
		case 7:vret = GameObject.Find("SpawnPosition/Position7").transform.position;
			break;
		case 8:vret = GameObject.Find("SpawnPosition/Position8").transform.position;
			break;
		case 9:vret = GameObject.Find("SpawnPosition/Position9").transform.position;
			break;
		case 10:vret = GameObject.Find("SpawnPosition/Position10").transform.position;
			break;
		case 11:vret = GameObject.Find("SpawnPosition/Position11").transform.position;
			break;
		case 12:vret = GameObject.Find("SpawnPosition/Position12").transform.position;
			break;
		case 13:vret = GameObject.Find("SpawnPosition/Position13").transform.position;
			break;
		case 14:vret = GameObject.Find("SpawnPosition/Position14").transform.position;
			break;
		case 15:vret = GameObject.Find("SpawnPosition/Position15").transform.position;
			break;
		case 16:vret = GameObject.Find("SpawnPosition/Position16").transform.position;
			break;
		case 17:vret = GameObject.Find("SpawnPosition/Position17").transform.position;
			break;
		case 18:vret = GameObject.Find("SpawnPosition/Position18").transform.position;
			break;
		case 19:vret = GameObject.Find("SpawnPosition/Position19").transform.position;
			break;
		case 20:vret = GameObject.Find("SpawnPosition/Position20").transform.position;
			break;
		// Reached only for values outside 1–20, which the Range call above does not produce.
		default:vret = GameObject.Find("SpawnPosition/Position1").transform.position;
			break;
		}

        return vret;
    }
}
