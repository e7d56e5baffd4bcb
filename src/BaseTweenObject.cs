/// <summary>
/// The base of the tween objects: which kind of tween it holds.
/// </summary>
[System.Serializable]
public class BaseTweenObject
{
	public TweenType tweenType;
}
