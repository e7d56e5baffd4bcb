/// <summary>
/// One touch on an ObserverCollider: the button touched and the finger's state.
/// </summary>
public class ObserverTouch
{
	public ObserverCollider TouchCollider;
	public FingerState CurrentState;

	public ObserverTouch(ObserverCollider touchCollider, FingerState currentState)
	{
		TouchCollider = touchCollider;
		CurrentState = currentState;
	}
}
