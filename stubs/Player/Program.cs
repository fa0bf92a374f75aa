// Stand-in for the Unity player on a phone: sets the data folder and the phone's settings, builds the
// Intro scene, runs frames in real time and reads typed commands between frames.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "data";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			string v = args[i + 1];
			switch (args[i]) {
			case "--data": data = v; break;
			case "--version": Phone.Version = v; break;
			case "--market": Phone.Market = v; break;
			case "--device": Phone.DeviceId = v; break;
			case "--global": Phone.GlobalId = v; break;
			case "--call": Phone.CallType = v; break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Scenes.Start(Path.GetFullPath(data));
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Add(line);
			lines.Add("quit");
		}) { IsBackground = true }.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		float waitLeft = 0;
		while (!Engine.QuitRequested) {
			double now = clock.Elapsed.TotalSeconds;
			float delta = (float)(now - last);
			last = now;
			Engine.Step(delta);
			if (waitLeft > 0) {
				waitLeft -= delta;
				if (waitLeft <= 0) Console.WriteLine("ok");
			} else {
				string cmd;
				if (lines.TryTake(out cmd)) {   // one command a frame, as taps come
					waitLeft = Shell.Run(cmd, Console.Out);
				}
			}
			Thread.Sleep(16);
		}
		return 0;
	}
}
