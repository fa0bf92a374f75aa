using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroReachesMainWithTheServersData()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Assert.True(h.Until(() => AppData.Instance.Coin == 30, 20));
			Assert.True(Directory.Exists(Path.Combine(Application.persistentDataPath, "pororo", ".cache")));
			Assert.Contains("[MainItem]", h.Screen());
		}
	}
}
