using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests()
	{
		// xUnit builds a new instance for every test, so each one starts with no PlayerPrefs file,
		// and reads then return the defaults.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	/// <summary>
	/// Each component gets its own object, so every widget can be shown or hidden alone, and
	/// AddComponent registers it for Step.
	/// </summary>
	static T Widget<T>() where T : MonoBehaviour, new()
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void RoadLinesMoveHalfwayToTheirAnchorsOnStart()
	{
		RoadHandler road = Widget<RoadHandler>();
		road.anchorTopLeft = new GameObject("TopLeft");
		road.anchorTopLeft.transform.localPosition = new Vector3(-360f, 640f, 0f);
		road.anchorBottomRight = new GameObject("BottomRight");
		road.anchorBottomRight.transform.localPosition = new Vector3(360f, -640f, 0f);
		road.sprLeft = Widget<UISprite>();
		// The non-zero y and z show that Start changes only x: halfway from 0 to the anchor's -360
		// gives -180, with 5 and 1 kept.
		road.sprLeft.transform.localPosition = new Vector3(0f, 5f, 1f);
		road.sprRight = Widget<UISprite>();

		// One frame runs Start and then Update; behaviours left over from earlier tests run as
		// well.
		MonoBehaviour.Step(0.1f);

		Assert.Equal(new Vector3(-180f, 5f, 1f), road.sprLeft.transform.localPosition);
		Assert.Equal(180f, road.sprRight.transform.localPosition.x);
	}

	[Fact]
	public void RoadScrollsWrapsAndStandsStillWhilePausedOverOrStopped()
	{
		GameObject road = new GameObject("Road");
		RoadRunner.Instance.parent = road;
		RoadRunner.Instance.SetSpeed(200f);

		// At speed 200, one half-second frame is expected to move the road to y -50.
		MonoBehaviour.Step(0.5f);
		Assert.Equal(-50f, road.transform.localPosition.y);

		// Pause, game over and Stop each hold the road for one frame, and each flag is reset
		// because Main.Instance lives on into later tests.
		Main.Instance.isPause = true;
		MonoBehaviour.Step(0.5f);
		Main.Instance.isPause = false;
		Main.Instance.isGameOver = true;
		MonoBehaviour.Step(0.5f);
		Main.Instance.isGameOver = false;
		RoadRunner.Instance.Stop();
		MonoBehaviour.Step(0.5f);
		Assert.Equal(-50f, road.transform.localPosition.y);
		// Without Play the road would stay stopped and the wrap below could not be seen.
		RoadRunner.Instance.Play();

		road.transform.localPosition = new Vector3(0f, -700f, 0f);
		MonoBehaviour.Step(0.5f);
		// A road below -700 is expected to wrap to 721 within one frame.
		Assert.Equal(721f, road.transform.localPosition.y);
	}

	[Fact]
	public void LeaderboardRowShowsRankMedalTintScoreNameAndAvatar()
	{
		ScoreItemHandler row = Widget<ScoreItemHandler>();
		row.lbNumber = Widget<UILabel>();
		row.lbName = Widget<UILabel>();
		row.lbScore = Widget<UILabel>();
		row.sprBg = Widget<UISprite>();
		row.sprMedal = Widget<UISprite>();
		row.ttAvatar = Widget<UITexture>();
		// The friend's id matches the profile's, so the row counts as the player's own and is
		// expected to take the blue tint.
		ProfileService.Instance.UserProfile.id = "me";

		row.Init(new ModelFriend { id = "me", name = "Ann", score = 42 }, 2);
		Assert.Equal("2", row.lbNumber.text);
		Assert.True(row.sprMedal.gameObject.activeSelf);
		Assert.Equal("Leader2", row.sprMedal.spriteName);
		Assert.Equal(new Color(0f, 0.79f, 1f, 1f), row.sprBg.color);
		Assert.Equal("42", row.lbScore.text);
		Assert.Equal("Ann", row.lbName.text);

		// Rank 4 hides the medal and gives the white background; the 20-letter name is cut to its
		// first 13 letters plus "..".
		row.Init(new ModelFriend { id = "other", name = "Abcdefghijklmnopqrst", score = 7 }, 4);
		Assert.False(row.sprMedal.gameObject.activeSelf);
		Assert.Equal(Color.white, row.sprBg.color);
		Assert.Equal("Abcdefghijklm..", row.lbName.text);

		Texture2D avatar = new Texture2D(8, 8, TextureFormat.RGB24, false);
		row.SetAvatar(avatar);
		Assert.Same(avatar, row.ttAvatar.mainTexture);
	}

	[Fact]
	public void NamelessProfileIsReplacedByDefaultsAndASavedOneIsReadByANewService()
	{
		PlayerPrefs.SetString(GameConst.USER_PROFILE, "{\"name\":\"\",\"score\":5}");

		// A new service rather than the shared Instance, so the value stored in this test is what
		// gets read.
		ModelUserProfile profile = new ProfileService().UserProfile;
		Assert.Equal("Player", profile.name);
		Assert.Equal(0, profile.score);
		// The defaults that replace an empty name are also written back to PlayerPrefs.
		Assert.Contains("\"name\":\"Player\"", PlayerPrefs.GetString(GameConst.USER_PROFILE, null));

		new ProfileService().SaveToDB(new ModelUserProfile { name = "Ann", score = 30 });
		Assert.Equal(30, new ProfileService().UserProfile.score);
	}

	[Fact]
	public void SettingThatParsesToNothingIsReplacedByDefaultsAndASavedOneIsReadBack()
	{
		// "null" is valid JSON but gives no object, so the service must fall back to defaults.
		PlayerPrefs.SetString(GameConst.USER_SETTING, "null");
		Assert.Equal(0, new SettingService().UserSetting.last_update_avatar);
		Assert.Equal("{\"last_update_avatar\":0}", PlayerPrefs.GetString(GameConst.USER_SETTING, null));

		new SettingService().SaveToDB(new ModelSetting { last_update_avatar = 77 });
		Assert.Equal(77, new SettingService().UserSetting.last_update_avatar);
	}

	[Fact]
	public void ScreenshotIsSavedReadBackThroughFileUrlAndDeleted()
	{
		Test mono = Widget<Test>();
		ScreenCapture.SaveToFile(new Texture2D(16, 9, TextureFormat.RGB24, false), "shot");

		Texture2D read = null;
		mono.StartCoroutine(ScreenCapture.GetFile("shot", t => read = t));
		Assert.Equal(16, read.width);
		Assert.Equal(9, read.height);

		ScreenCapture.DeleteFile("shot");
		int calls = 0;
		// After deletion the callback still runs once, with null, so a caller is not left waiting.
		mono.StartCoroutine(ScreenCapture.GetFile("shot", t => { calls++; read = t; }));
		Assert.Equal(1, calls);
		Assert.Null(read);
	}

	[Fact]
	public void ShareFacebookOpensTheFeedDialogWithEscapedValues()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		Sharer.Instance.ShareFacebook("http://a.b/?x=1&y=2", "p", "A & B", "c", "d e", "r");
		Console.SetOut(console);

		// The link is fully escaped (":", "/", "?", "=", "&"), & in the name becomes %26, spaces
		// become +, and plain values pass as they are.
		Assert.Equal("http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=http%3A%2F%2Fa.b%2F%3Fx%3D1%26y%3D2"
			+ "&picture=p&name=A+%26+B&caption=c&description=d+e&redirect_uri=r" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void MoreGamesCallsBackCachedThenFetchedListAndKeepsTheCacheWhenTheServerIsDown()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		string served = "{\"data\":[{\"name\":\"New\"}]}";
		File.WriteAllText(Path.Combine(folder, "moregame.json"), served);
		// The cache holds Old and the server New, so the order of the callbacks shows which source
		// each came from.
		PlayerPrefs.SetString(GameConst.MORE_GAME, "{\"data\":[{\"name\":\"Old\"}]}");
		string names = "";

		GameServer server = new GameServer("http://localhost:8765/", folder);
		Widget<MoreGameService>().GetAllModelApp(more => names += more.data[0].name + " ");
		server.Stop();
		// The cached list comes first, then the fetched one, which also replaces the cache.
		Assert.Equal("Old New ", names);
		Assert.Equal(served, PlayerPrefs.GetString(GameConst.MORE_GAME, null));

		names = "";
		Widget<MoreGameService>().GetAllModelApp(more => names += more.data[0].name + " ");
		// With the server stopped, both callbacks are expected to name New and the cache to stay
		// as it was.
		Assert.Equal("New New ", names);
		Assert.Equal(served, PlayerPrefs.GetString(GameConst.MORE_GAME, null));
	}

	[Fact]
	public void ScreenshotIsTakenAndUploadedAndAFailedUploadReportsFalse()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Test mono = Widget<Test>();
		bool reported = false;

		GameServer server = new GameServer("http://localhost:8765/", folder);
		mono.StartCoroutine(ScreenCapture.TakeScreenShotAndUpload(mono, new Rect(0f, 0f, 32f, 24f), "shot", "http://localhost:8765/upload", ok => reported = ok));
		// The routine ran to its end inside StartCoroutine, so the upload is finished before the
		// server stops.
		server.Stop();
		Assert.True(reported);
		string body = File.ReadAllText(Path.Combine(folder, "upload"), Encoding.Latin1);
		Assert.Contains("filename=shot.png", body);
		Assert.Contains("\u0089PNG", body);

		// Port 1 is expected to refuse the request, and the failed upload must report false.
		mono.StartCoroutine(ScreenCapture.UploadToServer(new Texture2D(4, 4, TextureFormat.RGB24, false), "shot", "http://localhost:1/upload", ok => reported = ok));
		Assert.False(reported);
	}
}
