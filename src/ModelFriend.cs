/// <summary>
/// A leaderboard entry: a player's identifier, display name and score.
/// </summary>
public class ModelFriend
{
	public string id;
	public string name;
	public int score;
}
