// Stand-in for the game's invite server (not the server itself), on a free loopback port: tells
// which friends a device may invite, and records the invites it is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

public class InviteServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<(string device, string type, string id, DateTime at)> invites = new List<(string, string, string, DateTime)>();

	public string Url { get; }

	public InviteServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			using (var writer = new StreamWriter(context.Response.OutputStream))
			{
				writer.Write(Answer(context));
			}
		}
	}

	string Answer(HttpListenerContext context)
	{
		var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		string device = form["device_id"], type = form["type"], minutes = form["time_limit"];
		string[] ids = (form["receive_facebook_id"] ?? "").Split('_', StringSplitOptions.RemoveEmptyEntries);
		lock (invites)
		{
			switch (context.Request.Url.AbsolutePath)
			{
				case "/can_invite":
					var list = ids.Where(id => !invites.Any(i => i.device == device && i.type == type && i.id == id
						&& (minutes == null || DateTime.UtcNow - i.at < TimeSpan.FromMinutes(double.Parse(minutes)))));
					return JsonConvert.SerializeObject(new { list = list.Select(id => new { facebookId = id }) });
				case "/invite":
					invites.AddRange(ids.Select(id => (device, type, id, DateTime.UtcNow)));
					return JsonConvert.SerializeObject(new { invited = ids });
				default:
					context.Response.StatusCode = 404;
					return "";
			}
		}
	}

	public void Dispose() => listener.Close();
}
