/// <summary>
/// Holds the knockout match number, with a getter that returns it unchanged.
/// </summary>
public class UFEGameConstants
{
	public static int knockoutMatchNumber;

	public static int getKnockoutMatchNumber()
	{
		return knockoutMatchNumber;
	}
}
