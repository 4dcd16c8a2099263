/// <summary>
/// Only a static flag, VisitMode, false until some code sets it.
/// </summary>
public class VisitManager
{
	public static bool VisitMode;
}
