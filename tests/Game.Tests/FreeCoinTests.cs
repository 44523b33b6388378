/*
 * Checks the free-coin timer against a small HTTP server on loopback whose Date header gives the
 * game its clock. The constructor picks a free port and StartServer opens it only when a test
 * wants answers, so until then the game's request fails; serverAhead puts the server's clock ahead
 * of the machine's.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// The free coins every six hours, against a time server on loopback that the test runs: it
/// answers every request with its Date header.
/// </summary>
public class FreeCoinTests : GameTest
{
	private readonly int port;

	private TcpListener server;

	private TimeSpan serverAhead;

	public FreeCoinTests()
	{
		// Port 0 lets the system choose a free port; the probe closes at once and StartServer
		// reopens that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
	}

	private string Url
	{
		get { return "http://127.0.0.1:" + port + "/"; }
	}

	private void StartServer()
	{
		server = new TcpListener(IPAddress.Loopback, port);
		server.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					using (TcpClient client = server.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						byte[] buffer = new byte[4096];
						string request = string.Empty;
						int read = 1;
						// Reads until the blank line ending the headers or until the client
						// closes; the request is not otherwise used.
						while (read > 0 && !request.Contains("\r\n\r\n"))
						{
							read = stream.Read(buffer, 0, buffer.Length);
							request += Encoding.ASCII.GetString(buffer, 0, read);
						}
						string date = (DateTime.UtcNow + serverAhead).ToString("r");
						byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + date + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
						stream.Write(answer, 0, answer.Length);
					}
				}
			}
			catch (Exception e) when (e is SocketException || e is System.IO.IOException || e is InvalidOperationException)
			{
			}
		}) { IsBackground = true }.Start();
	}

	public override void Dispose()
	{
		// Stopping the listener makes the blocked accept throw, which ends the server thread.
		server?.Stop();
		base.Dispose();
	}

	[Fact]
	public void WithNoAnswerItSaysNoNetworkAndTriesAgainEveryTenSeconds()
	{
		Host host = Start(Url);
		Assert.Equal("No network", TextOf(host, "Txt_CoinReward"));
		StartServer();
		host.Wait(5f);
		Assert.Equal("No network", TextOf(host, "Txt_CoinReward"));
		// No answer at five seconds but one by eleven, so the next try falls between them.
		host.Wait(6f);
		Assert.True(Showing(host, "Img_CoinReady"));
		Assert.Equal(string.Empty, TextOf(host, "Txt_CoinReward"));
	}

	[Fact]
	public void ANewPlayersCoinsAreReadyOnceThenTheSixHourWaitRuns()
	{
		StartServer();
		Host host = Start(Url);
		Assert.True(Showing(host, "Img_CoinReady") && Showing(host, "UI_GetCoins"));
		host.Tap("Btn_Gold");
		// The coins reach the counter between 0.4 and 2.4 seconds after the tap.
		host.Wait(0.4f);
		Assert.Equal("0", TextOf(host, "Txt_Coin"));
		host.Wait(2f);
		Assert.Equal("10", TextOf(host, "Txt_Coin"));
		// The pattern allows up to ten seconds gone from the six-hour wait.
		Assert.Matches(new Regex("^5:59:5[0-9]$"), TextOf(host, "Txt_CoinReward"));
		Assert.False(Showing(host, "UI_GetCoins"));
		host.Tap("Btn_Gold");
		host.Wait(3f);
		Assert.Equal("10", TextOf(host, "Txt_Coin"));
		Assert.Equal(10, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin);
	}

	[Fact]
	public void TheWaitIsKeptInServerTimeAcrossStarts()
	{
		StartServer();
		Host host = Start(Url);
		host.Tap("Btn_Gold");
		host.Wait(3f);
		serverAhead = TimeSpan.FromHours(1);
		host = Start(Url);
		// The restarted game measures from the saved server time, so an hour on the server's clock
		// leaves about five hours.
		Assert.Matches(new Regex("^4:59:5[0-9]$"), TextOf(host, "Txt_CoinReward"));
		Assert.Equal("10", TextOf(host, "Txt_Coin"));
		host.Wait(5 * 3600f);
		Assert.True(Showing(host, "Img_CoinReady"));
		host.Tap("Btn_Gold");
		host.Wait(3f);
		Assert.Equal("20", TextOf(host, "Txt_Coin"));
	}
}
