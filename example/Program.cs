/*
 * Runs the game scripts outside the engine against a local server on port 8765, which serves a
 * temporary folder holding a copy of the more-games list. It builds the road, its line handler
 * with anchors at x ±360, and a leaderboard row, each part on its own object. It then steps three
 * frames and prints where the lines and road ended up. After that it raises and saves the profile
 * score, fills the row, fetches the more-games list, and saves, reads back and deletes a
 * screenshot. Last it uploads one, prints a Facebook share link, stops the server and removes the
 * folder.
 */
using System;
using System.IO;
using UnityEngine;

string folder = Directory.CreateTempSubdirectory().FullName;
// The server answers a GET with the file of the same name in this folder, so this copy is what it
// hands out at /moregame.json.
File.Copy(Path.Combine(AppContext.BaseDirectory, "moregame.json"), Path.Combine(folder, "moregame.json"));
GameServer server = new GameServer("http://localhost:8765/", folder);

GameObject road = new GameObject("Road");
RoadRunner.Instance.parent = road;
RoadHandler lines = Widget<RoadHandler>();
lines.anchorTopLeft = new GameObject("AnchorTopLeft");
lines.anchorTopLeft.transform.localPosition = new Vector3(-360f, 640f, 0f);
lines.anchorBottomRight = new GameObject("AnchorBottomRight");
lines.anchorBottomRight.transform.localPosition = new Vector3(360f, -640f, 0f);
lines.sprLeft = Widget<UISprite>();
lines.sprRight = Widget<UISprite>();
ScoreItemHandler row = Widget<ScoreItemHandler>();
row.lbNumber = Widget<UILabel>();
row.lbName = Widget<UILabel>();
row.lbScore = Widget<UILabel>();
row.sprBg = Widget<UISprite>();
row.sprMedal = Widget<UISprite>();
row.ttAvatar = Widget<UITexture>();

// The first Step runs Start and then Update on every widget; the next two run only Update.
for (int frame = 0; frame < 3; frame++)
	MonoBehaviour.Step(0.1f);
Console.WriteLine("Road: left line x " + lines.sprLeft.transform.localPosition.x + ", right line x " + lines.sprRight.transform.localPosition.x + ", road y " + road.transform.localPosition.y);

ModelUserProfile profile = ProfileService.Instance.UserProfile;
profile.score += 10;
ProfileService.Instance.SaveToDB(profile);
Console.WriteLine("Profile: " + profile.name + ", score " + profile.score + "; setting last_update_avatar " + SettingService.Instance.UserSetting.last_update_avatar);

row.Init(new ModelFriend { id = "friend-1", name = "Alexandria Montgomery", score = 1250 }, 2);
Console.WriteLine("Row: #" + row.lbNumber.text + " " + row.lbName.text + " " + row.lbScore.text + ", medal " + row.sprMedal.spriteName);

MoreGameService.Instance.GetAllModelApp(delegate(DataMoreGame more) {
	// A null result prints an empty list instead of throwing.
	Console.WriteLine("More games: " + string.Join(", ", more == null ? new string[0] : more.data.ConvertAll(g => g.name)));
});

Rect rect = new Rect(0f, 0f, 64f, 48f);
row.StartCoroutine(ScreenCapture.TakeScreenShotToTexture(rect, tex => ScreenCapture.SaveToFile(tex, "screenshot")));
row.StartCoroutine(ScreenCapture.GetFile("screenshot", row.SetAvatar));
// StartCoroutine in this frame loop runs each routine to its end before returning, so the file has
// already been read when it is deleted.
ScreenCapture.DeleteFile("screenshot");
Console.WriteLine("Screenshot: read back as a " + row.ttAvatar.mainTexture.width + "x" + row.ttAvatar.mainTexture.height + " avatar, then deleted");

row.StartCoroutine(ScreenCapture.TakeScreenShotAndUpload(row, rect, "screenshot", "http://localhost:8765/upload", ok => Console.WriteLine("Upload reported: " + ok)));
// The server stores a POST body as the file named by the request path, here upload.
Console.WriteLine("Server kept " + new FileInfo(Path.Combine(folder, "upload")).Length + " bytes");

Console.Write("Share: ");
Sharer.Instance.ShareFacebook("http://localhost:8765/game", "http://localhost:8765/icon.png", "Road & Lanes", "My score", "I scored " + profile.score + " points!", "http://localhost:8765/done");
server.Stop();
Directory.Delete(folder, true);

// Puts the component on its own object named after its type; AddComponent also registers it for
// Step.
static T Widget<T>() where T : MonoBehaviour, new()
{
	return new GameObject(typeof(T).Name).AddComponent<T>();
}
