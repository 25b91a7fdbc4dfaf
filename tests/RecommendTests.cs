/*
 * Tests recommended games against a real HTTP listener on a free loopback port. Start is pointed
 * at the listener's Url, and the game fetches an XML list and icons under /GameRecommend_CN/,
 * stores them in the data folder and shows two games on the main and level screens. xUnit makes a
 * new instance for every test, so every test gets its own Server, filled by the constructor. Tests
 * change Files to alter what is served and read Requests to see what was fetched. Icons are fake
 * PNGs whose width names the game, so a shown texture can be matched to its game.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>Recommended games: served by a local HTTP server, stored in the data folder, shown and opened.</summary>
public class RecommendTests : GameTest, IDisposable
{
	/// <summary>The recommend server on this machine: files by path, a 404 for the rest; it logs each request.</summary>
	private sealed class Server : IDisposable
	{
		private readonly HttpListener m_Listener = new HttpListener();
		public readonly string Url;
		/// <summary>
		/// Files and Requests are concurrent collections because Serve runs on a pool thread while
		/// the test thread reads and changes them.
		/// </summary>
		public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
		public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

		public Server()
		{
			// Port 0 lets the system pick a free port; it is released and then used in the
			// HttpListener prefix.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			m_Listener.BeginGetContext(Serve, null);
		}

		private void Serve(IAsyncResult result)
		{
			HttpListenerContext context;
			// The next BeginGetContext is armed before this request is answered. EndGetContext
			// throws once Dispose has closed the listener, which ends the loop quietly.
			try { context = m_Listener.EndGetContext(result); m_Listener.BeginGetContext(Serve, null); }
			catch (Exception) { return; }
			string path = context.Request.Url.AbsolutePath;
			// The path is logged before the lookup, so Asked also sees requests that got a 404.
			Requests.Enqueue(path);
			byte[] body;
			if (Files.TryGetValue(path, out body)) context.Response.OutputStream.Write(body, 0, body.Length);
			else context.Response.StatusCode = 404;
			context.Response.Close();
		}

		public bool Asked(string name) { return Requests.Contains("/GameRecommend_CN/" + name); }

		public void Dispose() { m_Listener.Close(); }
	}

	private static readonly string[] Games = { "Alpha", "Beta", "Gamma" };
	private readonly Server m_Server = new Server();

	public RecommendTests()
	{
		// Every game starts at version 1 with its icon served; widths 1, 2 and 3 follow the order
		// in Games.
		ServeList(1, 1);
		foreach (string game in Games) ServeIcon(game, Array.IndexOf(Games, game) + 1);
	}

	// Each game's icon is a PNG whose width tells the game: 1 Alpha, 2 Beta, 3 Gamma (9 for a changed icon).
	private void ServeIcon(string game, int width)
	{
		// Only the first 24 bytes are set and the other 96 stay zero. The width lands at index 19,
		// the byte the changed-version test reads back.
		byte[] png = new byte[120];
		new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, (byte)width, 0, 0, 0, 1 }.CopyTo(png, 0);
		m_Server.Files["/GameRecommend_CN/" + game.ToLower() + ".png"] = png;
	}

	private void ServeList(int alphaVersion, int otherVersion)
	{
		StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ADStore>\n");
		// The list holds the three games plus the game itself, which gets no icon. Only Alpha's
		// version can differ, so a test can change one entry and check that the rest are not
		// fetched again.
		foreach (string game in Games.Concat(new[] { "Parking3DLimo" }))
			xml.AppendFormat("  <game c_version=\"{0}\" c_name=\"{1}\" icon=\"{2}.png\" url_android=\"market://details?id={2}\" appid_iphone=\"1\" appid_ipad=\"2\"/>\n",
				game == "Alpha" ? alphaVersion : otherVersion, game, game.ToLower());
		ServeXml(xml.Append("</ADStore>\n").ToString());
	}

	private void ServeXml(string xml) { m_Server.Files["/GameRecommend_CN/GameRecommendConfig.xml"] = Encoding.UTF8.GetBytes(xml); }

	/// <summary>
	/// Stored icons get .bytes after the served name; alpha.png is kept as alpha.png.bytes.
	/// </summary>
	private string Stored(string name) { return Path.Combine(DataPath, "GameRecommend_CN", name); }

	private Texture2D Icon(string button) { return (Texture2D)Get<UITexture>(button).mainTexture; }

	private bool Shown(string layer) { return Icon(layer + "/GameRecommendButton0") != null && Icon(layer + "/GameRecommendButton1") != null; }

	/// <summary>Starts on the server and waits until the main screen shows the icons.</summary>
	private void StartWithServer()
	{
		Start(m_Server.Url);
		Assert.True(WaitFor(() => Shown("MainLayer")), "icons shown");
	}

	private void AssertShowsDistinctGames(string layer)
	{
		// Two different widths between 1 and 3 mean two different games from Games were shown.
		int[] widths = { Icon(layer + "/GameRecommendButton0").width, Icon(layer + "/GameRecommendButton1").width };
		Assert.NotEqual(widths[0], widths[1]);
		Assert.All(widths, w => Assert.InRange(w, 1, 3));
	}

	/// <summary>
	/// Because the class lists IDisposable again, xUnit calls this method through the interface,
	/// even though new hides the base one. It stops the listener and then chains to the base
	/// cleanup.
	/// </summary>
	public new void Dispose()
	{
		m_Server.Dispose();
		base.Dispose();
	}

	[Fact]
	public void FirstStart_StoresListAndIcons_ShowsDistinctGames_AndATapOpensIt()
	{
		StartWithServer();
		Assert.True(File.Exists(Stored("GameRecommendConfig.xml")));
		foreach (string game in Games)
			Assert.Equal(m_Server.Files["/GameRecommend_CN/" + game.ToLower() + ".png"], File.ReadAllBytes(Stored(game.ToLower() + ".png.bytes")));
		Assert.False(m_Server.Asked("parking3dlimo.png"));    // the game itself is left out
		Assert.False(File.Exists(Stored("parking3dlimo.png.bytes")));

		AssertShowsDistinctGames("MainLayer");
		Wait(0.5f);
		Assert.Equal(1, Get<UITexture>("MainLayer/GameRecommendButton0").alpha);
		Assert.Equal(Vector3.one, Obj("MainLayer/GameRecommendButton0").transform.localScale);
		Do("click MainLayer/GameRecommendButton1");
		// Width w names Games[w - 1], so the opened store link is checked against whichever game
		// the second button shows.
		Assert.True(Printed("open url: market://details?id=" + Games[Icon("MainLayer/GameRecommendButton1").width - 1].ToLower()));

		Do("click ObjCarMode0");
		Wait(1);
		Do("click ModeItem0");
		Wait(1);
		AssertShowsDistinctGames("LevelLayer");
	}

	[Fact]
	public void ServerDown_TheStoredListAndIconsAreShownAgain()
	{
		StartWithServer();
		// With the listener closed and Start given no url, the icons must come from the data
		// folder.
		m_Server.Dispose();
		Start();
		Assert.True(WaitFor(() => Shown("MainLayer")), "stored icons shown");
		AssertShowsDistinctGames("MainLayer");
	}

	[Fact]
	public void ChangedVersionOrMissingIcon_IsDownloadedAgain_TheOthersAreNot()
	{
		StartWithServer();
		ServeList(2, 1);
		ServeIcon("Alpha", 9);
		File.Delete(Stored("beta.png.bytes"));
		// Emptying the request log leaves Asked to see only what the second start fetches.
		while (m_Server.Requests.TryDequeue(out _)) { }

		StartWithServer();
		// Alpha's version is now 2, so it is fetched again with width 9. Beta is fetched because
		// its file was deleted. Gamma has neither change and must not be asked for.
		Assert.True(WaitFor(() => File.Exists(Stored("beta.png.bytes")) && File.ReadAllBytes(Stored("alpha.png.bytes"))[19] == 9));
		Assert.True(m_Server.Asked("beta.png"));
		Assert.False(m_Server.Asked("gamma.png"));
		Assert.Contains("c_version=\"2\"", File.ReadAllText(Stored("GameRecommendConfig.xml")));
	}

	[Fact]
	public void FailedOrTinyIcons_AreLeftOut_TheListIsStoredAndTheRestShown()
	{
		m_Server.Files.TryRemove("/GameRecommend_CN/beta.png", out _);
		// Beta answers 404 and Gamma is only 4 bytes. Both are left out, so Alpha is shown alone
		// in the first button and the second stays empty.
		m_Server.Files["/GameRecommend_CN/gamma.png"] = new byte[4];
		Start(m_Server.Url);
		Assert.True(WaitFor(() => Icon("MainLayer/GameRecommendButton0") != null), "the icon left is shown");
		Assert.True(File.Exists(Stored("GameRecommendConfig.xml")));
		Assert.Equal(1, Icon("MainLayer/GameRecommendButton0").width);
		Assert.Null(Icon("MainLayer/GameRecommendButton1"));
		Assert.Null(GameObject.Find("XQGameLocalImage"));
	}

	[Fact]
	public void ErrorOrShortList_ChangesNothing()
	{
		m_Server.Files.TryRemove("/GameRecommend_CN/GameRecommendConfig.xml", out _);
		Start(m_Server.Url);
		Assert.True(WaitFor(() => m_Server.Asked("GameRecommendConfig.xml")));
		// A condition that never holds makes WaitFor a short wait, giving the game time to act on
		// the 404 before the check that nothing was stored.
		WaitFor(() => false, 0.3f);
		Assert.False(File.Exists(Stored("GameRecommendConfig.xml")));
		Assert.Null(Icon("MainLayer/GameRecommendButton0"));

		ServeList(1, 1);
		StartWithServer();
		byte[] stored = File.ReadAllBytes(Stored("GameRecommendConfig.xml"));
		// A list with a single entry does not replace the stored one, and neither does a 404. In
		// both cases only the list is requested and the stored bytes stay as they were.
		string shortList = "<ADStore><g c_version=\"1\" c_name=\"Zed\" icon=\"zed.png\"/></ADStore>";
		foreach (string answer in new[] { null, shortList })
		{
			if (answer == null) m_Server.Files.TryRemove("/GameRecommend_CN/GameRecommendConfig.xml", out _);
			else ServeXml(answer);
			while (m_Server.Requests.TryDequeue(out _)) { }
			StartWithServer();
			Assert.True(WaitFor(() => m_Server.Asked("GameRecommendConfig.xml")));
			WaitFor(() => false, 0.3f);
			Assert.Single(m_Server.Requests);
			Assert.Equal(stored, File.ReadAllBytes(Stored("GameRecommendConfig.xml")));
			AssertShowsDistinctGames("MainLayer");
		}
	}
}
