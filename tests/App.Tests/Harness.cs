using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the server stand-in and the player's scenes in this process, as the README's commands do.</summary>
public sealed class Harness : IDisposable
{
	/// <summary>
	/// Walks up from the test binaries until a folder holds App.sln. With none found,
	/// GetDirectoryName reaches null and Path.Combine throws.
	/// </summary>
	public static readonly string Root = FindRoot();
	/// <summary>
	/// Each Harness gets a fresh temp folder for app data and the log, which Dispose deletes.
	/// </summary>
	public readonly string Data = Path.Combine(Path.GetTempPath(), "apptest-" + Guid.NewGuid().ToString("N"));
	public int Port { get; private set; }
	// One port a process: the stand-ins' HTTP clients keep the proxy they first saw.
	static readonly int SharedPort = FreePort();
	Process server;

	public Harness(string serverArgs = "", bool serverUp = true)
	{
		Directory.CreateDirectory(Data);
		// Every Harness in the process shares the one free port found at type load.
		Port = SharedPort;
		if (serverUp) StartServer(serverArgs);
		WebProxy proxy = new WebProxy("http://127.0.0.1:" + Port);
		HttpClient.DefaultProxy = proxy;
		WebRequest.DefaultWebProxy = proxy;
	}

	public void StartServer(string serverArgs = "")
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Server.dll");
		// Runs Server.dll under dotnet with the port and the default data folder. Extra args come
		// last, which is how StartServerOver passes its own --data.
		ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Port + " --data \"" + Path.Combine(Root, "stubs", "Server", "data") + "\" " + serverArgs) {
			RedirectStandardOutput = true, UseShellExecute = false };
		server = Process.Start(psi);
		// Reading stdout asynchronously keeps the redirected pipe drained.
		server.BeginOutputReadLine();
		// Polls for a TCP connection up to 100 times, 100 ms apart: about 10 s before giving up
		// with an exception.
		for (int i = 0; i < 100; i++) {
			try { using (new TcpClient("127.0.0.1", Port)) return; } catch (SocketException) { Thread.Sleep(100); }
		}
		throw new Exception("server stand-in did not start");
	}

	/// <summary>Starts the server over its own data, linked, with one file written anew by edit and one left out.</summary>
	public void StartServerOver(string file, Func<string, string> edit, string skip = null)
	{
		string src = Path.Combine(Root, "stubs", "Server", "data"), data = Directory.CreateDirectory(Path.Combine(Data, "server")).FullName;
		foreach (string f in Directory.GetFileSystemEntries(src)) {
			string name = Path.GetFileName(f), to = Path.Combine(data, name);
			// Only the edited file is copied. The others are symbolic links, and the file named by
			// skip gets neither.
			if (name == file) File.WriteAllText(to, edit(File.ReadAllText(f)));
			else if (name != skip) File.CreateSymbolicLink(to, f);
		}
		StartServer("--data \"" + data + "\"");
	}

	public void StopServer()
	{
		if (server != null && !server.HasExited) { server.Kill(); server.WaitForExit(); }
		server = null;
	}

	/// <summary>The player's start: Intro scene built over this data folder.</summary>
	public void Start()
	{
		// Statics are reset before the scenes start, so each test begins as a fresh phone process.
		RestoreStatics();
		Scenes.Start(Data);
	}

	/// <summary>Runs frames of 0.05 s game time until the condition holds; real time lets HTTP answers arrive.</summary>
	public bool Until(Func<bool> condition, float seconds = 30)
	{
		// The limit is real time, not game time. Each loop steps one 0.05 s frame and checks the
		// condition after it, so a true condition ends the wait within one frame.
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds) {
			Engine.Step(0.05f);
			if (condition()) return true;
			Thread.Sleep(2);
		}
		return false;
	}

	public void Wait(float gameSeconds)
	{
		// Steps while the summed time is below gameSeconds. For example, Wait(0.1f) runs 2 frames,
		// since 0.05f + 0.05f equals 0.1f.
		for (float t = 0; t < gameSeconds; t += 0.05f) { Engine.Step(0.05f); Thread.Sleep(1); }
	}

	public const string Popups = "UI Root/PopupManager/parentPopup/", Table = "UI Root/ContactsManager/MainManager/mainTable/";

	public static bool Shown(string path)
	{
		return Shell.Named().ContainsKey(path);
	}

	/// <summary>The More tab, then a More menu button.</summary>
	public void OpenMore(string menu)
	{
		Tap("UI Root/MenuManager/MenuMore", "Select");
		Assert.Equal("ok", Tap("UI Root/MoreManager/MoreSubMain", menu));
		Wait(0.2f);
	}

	public void Back()
	{
		Engine.PressKey(KeyCode.Escape);
		Wait(0.2f);
	}

	public bool InMain()
	{
		return Application.loadedLevelName == "Main" && UnityEngine.Object.FindObjectOfType<AppManager>() != null;
	}

	/// <summary>Intro to Main against the server stand-in.</summary>
	public void StartToMain()
	{
		Start();
		// Besides the Main scene and AppManager, the coin count must be non-negative. Three more
		// seconds of frames follow before the test continues.
		Assert.True(Until(() => InMain() && AppData.Instance.Coin > -1, 60), "the app did not reach the Main scene: " + Log());
		Wait(3);
	}

	public string Log()
	{
		Engine.Log.Flush();
		string text = File.ReadAllText(Path.Combine(Data, "log.txt"));
		// Only the last 6000 characters are kept, to bound assertion messages.
		return text.Length > 6000 ? text.Substring(text.Length - 6000) : text;
	}

	public string Tap(string name, string method, string arg = null)
	{
		string r = Shell.Tap(name, method, arg);
		// One frame is stepped so the tap's effects apply. Tests call Shell.Tap directly when
		// several taps must share a frame.
		Engine.Step(0.05f);
		return r;
	}

	public string Screen()
	{
		StringWriter w = new StringWriter();
		Shell.Show(w);
		return w.ToString();
	}

	public void Dispose()
	{
		StopServer();
		Engine.Reset();
		// A folder that cannot be deleted is left in place.
		try { Directory.Delete(Data, true); } catch (IOException) { }
	}

	/// <summary>A new phone process: every static of the app (and the phone's settings) back to its first value.</summary>
	static readonly System.Collections.Generic.List<Tuple<System.Reflection.FieldInfo, object>> statics = Snapshot();

	static System.Collections.Generic.List<Tuple<System.Reflection.FieldInfo, object>> Snapshot()
	{
		var list = new System.Collections.Generic.List<Tuple<System.Reflection.FieldInfo, object>>();
		// Covers every type of the app's assembly plus Phone. Open generic types are skipped,
		// since their statics cannot be read.
		foreach (Type t in typeof(AppManager).Assembly.GetTypes().Concat(new[] { typeof(Phone) })) {
			if (t.IsGenericTypeDefinition) continue;
			foreach (var f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
				// Constants are skipped, and fields whose read throws are dropped from the list.
				if (f.IsLiteral) continue;
				try { list.Add(Tuple.Create(f, f.GetValue(null))); } catch (Exception) { }
			}
		}
		return list;
	}

	static void RestoreStatics()
	{
		foreach (var s in statics) {
			object v = s.Item2;
			// Arrays are left as they are, and their field is not set again.
			if (v is Array) continue;
			// A list or dictionary keeps its snapshot instance, but that instance is emptied on
			// every restore.
			if (v is System.Collections.IList) ((System.Collections.IList)v).Clear();
			else if (v is System.Collections.IDictionary) ((System.Collections.IDictionary)v).Clear();
			else if (v != null && v.GetType().Assembly == typeof(AppManager).Assembly && !(v is UnityEngine.Object)) v = Activator.CreateInstance(v.GetType(), true);
			// Readonly fields are not set, though a readonly list or dictionary was still cleared
			// above.
			if (!s.Item1.IsInitOnly) s.Item1.SetValue(null, v);
		}
	}

	static int FreePort()
	{
		// Port 0 lets the OS pick a free loopback port. The listener is stopped at once, leaving
		// the port for the server.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "App.sln"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}
}
