/*
 * Tests sending and receiving player messages against a local MessageServer on a free port. Each
 * test gets its own server, which it must Start before use and which Dispose stops. The player's
 * KojimaFeature is pointed at the server and its LikeCounter preset, sent messages are read back
 * with Stored, and placed ones are counted with Placed.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class MessageTests : GameTest
{
	static readonly HttpClient client = new HttpClient();
	readonly int port;
	readonly MessageServer server;

	public MessageTests()
	{
		// Port 0 makes the system pick a free loopback port. The listener is stopped at once so
		// the server can bind that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server = new MessageServer(port);
	}

	public override void Dispose()
	{
		server.Stop();
		base.Dispose();
	}

	string Url { get { return "http://localhost:" + port + "/"; } }
	/// <summary>
	/// Returns up to 100 stored messages as text, each with tab-separated x, y, z, name and
	/// message.
	/// </summary>
	string Stored() { return client.GetStringAsync(Url + "messages?count=100").Result; }

	GameObject Player(int likes)
	{
		GameObject player = PlayerScene(new Vector3(0, 1, 0));
		player.GetComponent<KojimaFeature>().serverUrl = Url;
		player.GetComponent<LikeCounter>().likeCount = likes;
		return player;
	}

	static int Placed()
	{
		return System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Message(Clone)").Length;
	}

	/// <summary>
	/// The message box needs two frames to open after Map, and two more frames after the click let
	/// the send finish.
	/// </summary>
	static void Send(string text)
	{
		Host.Press("Map");
		Host.Frames(2);
		Host.Type(text);
		Host.Click("Send message");
		Host.Frames(2);
	}

	[Fact]
	public void MapOpensTheBoxAndATypedMessageIsSentPlacedPaidSavedAndAchieved()
	{
		// A send costs one like and stores the player's position and name. It also places a
		// Message clone, saves the position and unlocks achievement 6, after which the box closes
		// and control returns.
		server.Start();
		GameObject player = Player(2);
		player.transform.position = new Vector3(4, 1, 2);
		Host.Press("Map");
		Host.Frames(2);
		Assert.Contains("Label: Enter your message:", ScreenText());
		Assert.False(player.GetComponent<PlayerDynamics>().canControl);
		Host.Type("hello there");
		Host.Click("Send message");
		Host.Frames(2);
		Assert.Equal("4\t1\t2\tPLAYER\thello there", Stored());
		MessageString placed = GameObject.Find("Message(Clone)").GetComponent<MessageString>();
		Assert.Equal("hello there", placed.playerMessage);
		Assert.Equal(1, player.GetComponent<LikeCounter>().likeCount);
		Assert.Equal(4, PlayerPrefs.GetFloat("current_player_pos_x"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_6"));
		Assert.DoesNotContain("Enter your message:", ScreenText());
		Assert.True(player.GetComponent<PlayerDynamics>().canControl);
	}

	[Fact]
	public void NoMessageIsSentWithoutLikesOrWithoutText()
	{
		server.Start();
		GameObject player = Player(0);
		// With 0 likes nothing is stored and a notice is shown. With empty text nothing is stored,
		// the like is kept and nothing is placed.
		Send("free message");
		Assert.Contains("Label: not enough likes", ScreenText());
		Assert.Equal("", Stored());
		Restart();
		player = Player(1);
		Send("");
		Assert.Equal("", Stored());
		Assert.Equal(1, player.GetComponent<LikeCounter>().likeCount);
		Assert.Null(GameObject.Find("Message(Clone)"));
	}

	[Fact]
	public void OtherPlayersMessagesArePlacedOnceAndReadWithUse()
	{
		server.Start();
		// Another player's message at 6,1,6 is posted straight to the server. After 15 seconds, it
		// and the player's own message are each placed once, and Use beside it shows the name and
		// text and unlocks achievement 7.
		client.PostAsync(Url + "messages", new StringContent("6\t1\t6\tMIRO\tlook up")).Result.EnsureSuccessStatusCode();
		GameObject player = Player(1);
		Send("mine");
		Host.Seconds(15);
		Assert.Equal(2, Placed());
		player.transform.position = new Vector3(6, 1, 6);
		Host.Frame();
		Host.Press("Use");
		Host.Frames(2);
		Assert.Contains("Label: MIRO\nLabel: look up", ScreenText());
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_7"));
	}

	[Fact]
	public void WithoutAServerNothingIsPlacedAndTheGameGoesOn()
	{
		// The server is never started, so only the player's own message is placed and movement
		// still works.
		GameObject player = Player(1);
		Send("nobody hears");
		Host.Seconds(10);
		Assert.Equal(1, Placed());
		Host.SetAxis("Vertical", 1);
		Host.Seconds(1);
		Assert.True(player.transform.position.z > 4);
	}
}
