// Stand-in for the game's web server: serves the files of a folder on GET and keeps each POST body as the file of its path.
using System.IO;
using System.Net;
using System.Threading.Tasks;

public class GameServer
{
	private HttpListener listener = new HttpListener();
	private string folder;

	public GameServer(string prefix, string folder)
	{
		this.folder = folder;
		listener.Prefixes.Add(prefix);
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		listener.Close();
	}

	private void Serve()
	{
		while (listener.IsListening) {
			HttpListenerContext context = listener.GetContext();
			string path = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
			if (context.Request.HttpMethod == "POST") {
				using (FileStream file = File.Create(path))
					context.Request.InputStream.CopyTo(file);
			}
			else if (File.Exists(path)) {
				using (FileStream file = File.OpenRead(path))
					file.CopyTo(context.Response.OutputStream);
			}
			else
				context.Response.StatusCode = 404;
			context.Response.Close();
		}
	}
}
