using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using org.roid.hms.billing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game from the start, as example/ runs it, with what it prints captured. Its
/// downloads go through http_proxy to a server on 127.0.0.1 that answers 404 unless a test
/// serves a path.
/// </summary>
public class Play {
	public static Func<string, byte[]> Serve;
	public static readonly List<string> Requests = new List<string>();
	static readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
	readonly StringWriter log = new StringWriter();

	static Play() {
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		new Thread(Answer) { IsBackground = true }.Start();
	}

	static void Answer() {
		while (true) {
			using (TcpClient client = server.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream()) {
				string request = new StreamReader(stream).ReadLine() ?? "";
				string url = request.Split(' ').Length > 1 ? request.Split(' ')[1] : "";
				lock (Requests) Requests.Add(url);
				byte[] body = Serve?.Invoke(url);
				byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
					"\r\nContent-Length: " + (body?.Length ?? 0) + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				if (body != null) stream.Write(body, 0, body.Length);
			}
		}
	}

	/// <summary>Starts at scene 0 with the given saved values, and runs until the menu has loaded.</summary>
	public Play(int scene = 0, Action savedBefore = null) {
		Engine.Reset();
		HMSBillingManager.paid.Clear();
		HMSBillingManager.owned.Clear();
		Engine.Out = log;
		savedBefore?.Invoke();
		Host.Start(scene);
	}

	public Play Do(params string[] commands) {
		foreach (string command in commands) Host.Run(command);
		return this;
	}

	/// <summary>From the loaded menu into the race of that level with that car, as the garage loads it.</summary>
	public Play Race(int level, int car = 0) {
		Do("wait 5.1");
		PlayerPrefs.SetInt("Selected_level", level);
		PlayerPrefs.SetInt("selectedCar", car);
		SceneManager.LoadScene(2);
		return Do("wait 0.1");
	}

	public string Output => log.ToString();
	public GameObject this[string path] => Host.Find(path);
	public T Get<T>(string path) => Host.Find(path).GetComponent<T>();
	public int Coins => PlayerPrefs.GetInt("totalCoins_Earned");
	public bool Active(string path) => Host.Find(path).activeSelf;
	public bool Said(string line) => ("\n" + Output).Replace("\r", "").Contains("\n" + line + "\n");
	public void Printed(string line) => Assert.True(Said(line), "not printed: " + line);
}
