/*
 * Turns its GameObject about the Y axis as a finger drags sideways, driven by the global
 * FingerGestures events. Handlers are added in OnEnable and removed in OnDisable, so a disabled
 * object stops reacting and the static events keep no stale delegates. prePos carries the last
 * finger position from drag begin through each move, and only horizontal motion affects the
 * rotation.
 */
using UnityEngine;

public class UIStoreFingerEvent : MonoBehaviour {
	/// <summary>
	/// Screen position from the previous drag event; it is reset at each drag begin so that a new
	/// drag never measures from where the last one ended.
	/// </summary>
	private Vector2 prePos;
	private void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
		FingerGestures.OnFingerUp   += OnFingerUp;
		FingerGestures.OnFingerDragBegin   += OnFingerDragBegin;
		FingerGestures.OnFingerDragMove    += OnFingerDragMove;
		FingerGestures.OnFingerDragEnd     += OnFingerDragEnd;
		FingerGestures.OnFingerSwipe       += OnFingerSwipe;
		FingerGestures.OnFingerTap         += OnFingerTap;
		FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary      += OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd   += OnFingerStationaryEnd;
		
		FingerGestures.OnFingerLongPress += OnFingerLongPress;
	}
	
	private void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
		FingerGestures.OnFingerUp   -= OnFingerUp;
		FingerGestures.OnFingerDragBegin   -= OnFingerDragBegin;
		FingerGestures.OnFingerDragMove    -= OnFingerDragMove;
		FingerGestures.OnFingerDragEnd     -= OnFingerDragEnd;
		FingerGestures.OnFingerSwipe       -= OnFingerSwipe;
		FingerGestures.OnFingerTap         -= OnFingerTap;
		FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
		FingerGestures.OnFingerStationary      -= OnFingerStationary;
		FingerGestures.OnFingerStationaryEnd   -= OnFingerStationaryEnd;
		
		FingerGestures.OnFingerLongPress -= OnFingerLongPress;
	}
	
	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	void OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
	}
	
	void OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
		prePos = fingerPos;
	}
	
	void OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	void OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
		// Applies half a degree of yaw per pixel of horizontal movement, negated. For example,
		// moving 40 pixels right lowers the Y angle by 20 degrees.
		transform.eulerAngles += new Vector3(0, -(fingerPos.x - prePos.x) * 0.5f, 0);
		prePos = fingerPos;
	}
	void OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	{
	}
	
	void OnFingerTap( int fingerIndex, Vector2 fingerPos, int tapCount )
	{
	}
	
	void OnFingerStationaryBegin( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	void OnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{
	}
	
	void OnFingerStationaryEnd( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{
	}
	
	void OnFingerLongPress( int fingerIndex, Vector2 fingerPos )
	{
	}
	private Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - cam.transform.position.z ) ) );
	}
}
