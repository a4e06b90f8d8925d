/// <summary>
/// PlayerPrefs keys for profile, setting and more-games data, plus the list's address.
/// </summary>
public class GameConst
{
	public const string USER_PROFILE = "USER_PROFILE";
	public const string USER_SETTING = "USER_SETTING";
	public const string MORE_GAME = "MORE_GAME";
	public const string URL_MORE_GAME_ANDROID = "http://localhost:8765/moregame.json";
}
