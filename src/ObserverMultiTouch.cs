/// <summary>
/// A touch of several fingers, as MultiTouchDelegate hands it on.
/// </summary>
public class ObserverMultiTouch
{
}
