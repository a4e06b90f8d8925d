/*
 * Lazily loads the player profile from PlayerPrefs JSON on first access and keeps it in memory. A
 * stored profile that is missing or has no name is replaced by a default one, which is written
 * back at once.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class ProfileService : Singleton<ProfileService>
{
	private ModelUserProfile profile;

	public ModelUserProfile UserProfile {
		get {
			if (profile == null) {
				string data = PlayerPrefs.GetString(GameConst.USER_PROFILE, "{}");
				ModelUserProfile p = JsonReader.Deserialize(data, typeof(ModelUserProfile)) as ModelUserProfile;
				if (p != null && !string.IsNullOrEmpty(p.name)) {
					profile = new ModelUserProfile(p);
				}
				else {
					profile = new ModelUserProfile();
					SaveToDB(profile);
				}

				
				return profile;
			}

			return profile;
		}
	}

	/// <summary>
	/// Overwrites the stored entry with the whole profile; edits made through UserProfile persist
	/// only when passed here.
	/// </summary>
	public void SaveToDB(ModelUserProfile p) {
		string data = JsonWriter.Serialize(p);
		PlayerPrefs.SetString(GameConst.USER_PROFILE, data);
	}
}
