/*
 * Fills one leaderboard row from a friend entry: rank number, medal, score, a shortened name, and
 * a highlight colour when the entry's id matches the local player's.
 */
using UnityEngine;

public class ScoreItemHandler : MonoBehaviour
{
	public UITexture ttAvatar;
	public UILabel lbName, lbScore, lbNumber;
	public UISprite sprBg, sprMedal;

	public ModelFriend friendItem;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init(ModelFriend friend, int number)
	{
		if (friend == null)
			return;

		friendItem = friend;
		lbNumber.text = number.ToString();
		// Any number up to 3, including 0 or negatives, shows the medal sprite named "Leader" plus
		// that number.
		if (number <= 3) {
			sprMedal.gameObject.SetActive(true);
			sprMedal.spriteName = "Leader" + number;
		}
		else
			sprMedal.gameObject.SetActive(false);

		if (friendItem.id.Equals(ProfileService.Instance.UserProfile.id))
			sprBg.color = new Color(0f / 255f, 0.79f, 255f/255f, 255f/255f);
		else
			sprBg.color = Color.white;

		lbScore.text = friendItem.score.ToString();
		string friendName = friendItem.name;
		// Names of 15 or more characters are cut to 13 plus "..", so 20 characters become 15; a
		// 14-character name stays as it is.
		if (friendName.Length >= 15)
			friendName = friendName.Substring(0, 13) + "..";

		lbName.text = friendName;
	}

	public void SetAvatar(Texture2D avatar)
	{
		ttAvatar.mainTexture = avatar;
	}
}
