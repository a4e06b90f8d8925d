/// <summary>
/// Player profile record: the default constructor gives an empty id and token, the name "Player"
/// and zero counters, and the other constructor copies every field. The default name is non-empty,
/// so a saved default profile passes ProfileService's name check when it is loaded again.
/// </summary>
public class ModelUserProfile
{
	public string id;
	public string name;
	public string token;
	public int score;
	public int leftfail;
	public int rightfail;

	public ModelUserProfile()
	{
		id = string.Empty;
		name = "Player";
		token = string.Empty;
		score = 0;
		leftfail = 0;
		rightfail = 0;
	}

	public ModelUserProfile(ModelUserProfile data)
	{
		id = data.id;
		name = data.name;
		token = data.token;
		score = data.score;
		leftfail = data.leftfail;
		rightfail = data.rightfail;
	}
}
