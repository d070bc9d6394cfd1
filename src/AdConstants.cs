/// <summary>
/// Statics shared by the ads code: a banner flag and the current ads state.
/// </summary>
public class AdConstants
{
	public enum States
	{
		OnMenu,
		OnPlaying
	}

	public static int shouldBannerShowInMatch = 1;
	public static States currentState;
}
