/// <summary>
/// A 2D animation, as Animation2DEventHandler names its source.
/// </summary>
public class Animation2D
{
}
