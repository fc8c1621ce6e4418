// Stands in for the FingerGestures touch-input plug-in: the static finger events UIStoreFingerEvent
// subscribes to, and a host entry (RaiseDrag) that turns the host's drag input into those events.
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { }

	public delegate void FingerEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerTimedEventHandler(int fingerIndex, Vector2 fingerPos, float time);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);

	public static event FingerEventHandler OnFingerDown;
	/// <summary>time: how long the finger was held down.</summary>
	public static event FingerTimedEventHandler OnFingerUp;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerEventHandler OnFingerDragEnd;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerEventHandler OnFingerStationaryBegin;
	/// <summary>time: how long the finger has stayed still.</summary>
	public static event FingerTimedEventHandler OnFingerStationary;
	public static event FingerTimedEventHandler OnFingerStationaryEnd;
	public static event FingerEventHandler OnFingerLongPress;

	/// <summary>Host input: finger 0 goes down at start, drags to end in one move and lifts there
	/// (down, drag begin, drag move, drag end, up).</summary>
	public static void RaiseDrag(Vector2 start, Vector2 end)
	{
		if (OnFingerDown != null) OnFingerDown(0, start);
		if (OnFingerDragBegin != null) OnFingerDragBegin(0, start, start);
		if (OnFingerDragMove != null) OnFingerDragMove(0, end, end - start);
		if (OnFingerDragEnd != null) OnFingerDragEnd(0, end);
		if (OnFingerUp != null) OnFingerUp(0, end, Time.deltaTime);
	}
}
