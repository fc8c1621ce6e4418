using UnityEngine;
using System.IO;

/// <summary>
/// Saves a skin's body texture to the photo album; mInstance points at the store's live instance
/// between Awake and OnDestroy. The album is the folder named by the environment variable
/// CR_ALBUM_DIR ("album" in the current folder when unset), the device's album stand-in.
/// </summary>
public class ExportSkin : MonoBehaviour
{
	public static ExportSkin mInstance;
	
	void Awake()
	{
		mInstance = this;
	}
	
	void OnDestroy()
	{
		if(mInstance == this)
		{
			mInstance = null;
		}
	}
	
	/// <summary>
	/// Writes the main texture of the store's bodySkin[skinId] as "&lt;skin name&gt;.png".
	/// </summary>
	public void ExportCurSkin(int skinId)
	{
		Texture2D tex = UIStoreDirector.mInstance.bodySkin[skinId].mainTexture as Texture2D;
		if(tex == null)
		{
			Debug.Log("ExportCurSkin: skin " + skinId + " has no texture");
			return;
		}
		string dir = System.Environment.GetEnvironmentVariable("CR_ALBUM_DIR");
		if(string.IsNullOrEmpty(dir))
		{
			dir = "album";
		}
		Directory.CreateDirectory(dir);
		string path = Path.Combine(dir, GrowthManagerKit.GetAllSkinNameList()[skinId] + ".png");
		File.WriteAllBytes(path, tex.EncodeToPNG());
		Debug.Log("Skin exported to " + path);
	}
}
