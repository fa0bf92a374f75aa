/*
 * Checks that InstanceDB's cache file round-trips text without storing it readably, and that a
 * missing file reads as empty.
 */
using System.IO;
using Xunit;

public class CoreTests
{
	[Fact]
	public void CacheFileKeepsTheTextButNotInPlain()
	{
		using (Harness h = new Harness(serverUp: false)) {
			h.Start();
			string answer = "{\"lastVer\":\"1.2.0\",\"force\":\"N\"}";
			InstanceDB.Instance.SaveFile("appinfo", answer);
			Assert.DoesNotContain("lastVer", File.ReadAllText(CalnovexConfig.DataFileFolder + "appinfo"));
			Assert.Equal(answer, InstanceDB.Instance.ReadFIle("appinfo"));
			Assert.Equal(string.Empty, InstanceDB.Instance.ReadFIle("nothing-saved"));
		}
	}
}
