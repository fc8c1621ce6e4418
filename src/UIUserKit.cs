/*
 * Empty MonoBehaviour; Start and Update contain no code.
 */
using UnityEngine;

public class UIUserKit : MonoBehaviour {
	
	void Start () 
	{

	}
	
	void Update () 
	{
		
	}
}
