using UnityEngine;

/// <summary>
/// A touchable button: raises TouchDown when the finger goes down on its collider and TouchUp when
/// it lifts, as FingerMove when the finger moved during the press (a drag), else Ended.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;
	private Vector3 downPosition;

	void OnMouseDown()
	{
		downPosition = Input.mousePosition;
		if (TouchDown != null)
			TouchDown(new ObserverTouch(this, FingerState.FingerDown));
	}

	void OnMouseUp()
	{
		FingerState state = Input.mousePosition != downPosition ? FingerState.FingerMove : FingerState.Ended;
		if (TouchUp != null)
			TouchUp(new ObserverTouch(this, state));
	}
}
