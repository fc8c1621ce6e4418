// Stands in for the device's screen recorder (VideoRecordController): it keeps whether it records,
// since when and how long the last recording lasted (game time); ShowVideoRecordInfo logs that.
using UnityEngine;

public static class VideoRecordController
{
	static bool recording;
	static float startedAt;
	static float lastLength = -1f;

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRecording()
	{
		if (recording) return;
		recording = true;
		startedAt = Time.time;
		Debug.Log("VideoRecord: recording started");
	}

	public static void StopRecording()
	{
		if (!recording) return;
		recording = false;
		lastLength = Time.time - startedAt;
		Debug.Log("VideoRecord: recording stopped after " + lastLength.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s");
	}

	public static void ShowVideoRecordInfo()
	{
		string info = recording ? "recording for " + (Time.time - startedAt).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s"
			: lastLength < 0f ? "no recording yet"
			: "last recording " + lastLength.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s";
		Debug.Log("VideoRecord: " + info);
	}
}
