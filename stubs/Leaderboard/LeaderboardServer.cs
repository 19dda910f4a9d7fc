// Stand-in for the game's leaderboard server (leaderboard.php), which can't be had here: a plain
// HTTP server on 127.0.0.1 that keeps the scores in memory. The upload's hash is not checked (the
// game's secret key is a placeholder).
//   GET .../leaderboard.php?map=M&time=T&name=N&hash=H  stores N's score T for map M
//   GET .../leaderboard.php?map=M                       M's list, "name<TAB>score" lines, best first, at most 10
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public sealed class LeaderboardServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly List<(string map, string name, string score)> scores = new List<(string, string, string)>();

	public LeaderboardServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Url = "http://127.0.0.1:" + port + "/api/leaderboard.php?";
		Task.Run(Serve);
	}

	// The address the game's ScoreKeeper takes as addScoreUrl and highscoreUrl.
	public string Url { get; }

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			byte[] answer = System.Text.Encoding.UTF8.GetBytes(Answer(HttpUtility.ParseQueryString(context.Request.Url.Query)));
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(answer);
			context.Response.Close();
		}
	}

	static double Number(string score) => double.TryParse(score.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? n : 0;

	string Answer(NameValueCollection query)
	{
		string map = query["map"];
		lock (scores)
		{
			if (query["time"] != null)
			{
				scores.Add((map, query["name"], query["time"]));
				return "";
			}
			// The lowest time is best, but the jump labs count distance.
			bool distance = map == "highJumpLab" || map == "longJumpLab";
			IEnumerable<(string map, string name, string score)> list = scores.Where(s => s.map == map);
			list = distance ? list.OrderByDescending(s => Number(s.score)) : list.OrderBy(s => Number(s.score));
			return string.Concat(list.Take(10).Select(s => s.name + "\t" + s.score + "\n"));
		}
	}

	public void Dispose() => listener.Close();

	public static void Main(string[] args)
	{
		using LeaderboardServer server = new LeaderboardServer(int.Parse(args[0]));
		Console.WriteLine("Leaderboard stand-in at " + server.Url);
		Thread.Sleep(Timeout.Infinite);
	}
}
