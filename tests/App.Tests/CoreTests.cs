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

	[Fact]
	public void MissingKeysReadAsTheEmptyValuesCallersTestFor()
	{
		JSONObject json = new JSONObject("{\"point\":7,\"title\":\"a\"}");
		Assert.Equal(7, Util.ToIntJSon(json, "point"));
		Assert.Equal("a", Util.ToStringJSon(json, "title"));
		Assert.Equal(string.Empty, Util.ToStringJSon(json, "lastVer"));
		Assert.Equal(0, Util.ToIntJSon(json, "code"));
		Assert.Equal(0L, Util.ToLongJSon(json, "size"));
		Assert.False(Util.ToBoolJSon(json, "purchased"));
		Assert.Equal(string.Empty, Util.ToStringJSon(json.GetField("ret"), "code"));
	}
}
