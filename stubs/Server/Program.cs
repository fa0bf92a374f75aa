// Stand-in for the app's API server (E1-E30): answers from data/ and keeps one account per device id in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

class Account
{
	public int Points;
	public DateTime? PassEnd;                                   // last day of the pass or period, null when none
	public string SubsType = "", PurchaseDate = "";
	public HashSet<string> Bought = new HashSet<string>();      // content and package ids
	public HashSet<string> Done = new HashSet<string>();        // calls and purchases already counted (id|time)
	public HashSet<string> Coupons = new HashSet<string>(), Prizes = new HashSet<string>();
	public Dictionary<string, int> Rewards = new Dictionary<string, int>();
	public JsonArray History = new JsonArray();
}

static class Server
{
	static string dataDir, baseUrl, update;
	static int port = 7000, startPoints = 30;
	static JsonNode app, catalog, products, config, notices, banner, recommend, coupons;
	static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	static readonly Dictionary<string, byte[]> zips = new Dictionary<string, byte[]>();
	static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();   // E24 receipt -> product id, for E25
	static readonly object gate = new object();
	static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

	static void Main(string[] args)
	{
		for (int i = 0; i < args.Length; i += 2)
		{
			switch (i + 1 < args.Length ? args[i] : "")
			{
				case "--port": port = int.Parse(args[i + 1]); break;
				case "--data": dataDir = args[i + 1]; break;
				case "--update": update = args[i + 1]; break;
				case "--points": startPoints = int.Parse(args[i + 1]); break;
				default: Console.Error.WriteLine("usage: Server [--port N] [--data DIR] [--update O|Y] [--points N]"); return;
			}
		}
		dataDir = Path.GetFullPath(dataDir ?? FindData());
		baseUrl = "http://127.0.0.1:" + port + "/";
		app = Load("app"); catalog = Load("catalog"); products = Load("products"); config = Load("config");
		notices = Load("notices"); banner = Load("banner"); recommend = Load("recommend"); coupons = Load("coupons");
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("API server stand-in on " + baseUrl + " (data " + dataDir + ")");
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			Task.Run(() => Serve(client));
		}
	}

	// data/ beside the project source: walk up from the build output (bin/Debug/net10.0/) or the current folder.
	static string FindData()
	{
		foreach (string start in new[] { AppContext.BaseDirectory, Path.Combine(Directory.GetCurrentDirectory(), "stubs/Server") })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "data", "app.json"))) return Path.Combine(d.FullName, "data");
		throw new DirectoryNotFoundException("data/ not found; pass --data DIR");
	}

	static JsonNode Load(string name)
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, name + ".json")).Replace("{base}", baseUrl));
	}

	#region HTTP/1.1
	static void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream s = client.GetStream())
		{
			try
			{
				string[] first = (ReadLine(s) ?? "").Split(' ');
				if (first.Length < 3) return;
				string method = first[0], target = first[1];
				Dictionary<string, string> h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (string line; !string.IsNullOrEmpty(line = ReadLine(s));)
				{
					int c = line.IndexOf(':');
					if (c > 0) h[line.Substring(0, c).Trim()] = line.Substring(c + 1).Trim();
				}
				if (h.TryGetValue("Expect", out string expect) && expect.StartsWith("100"))
					Write(s, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
				string body = Encoding.UTF8.GetString(ReadBody(s, h));

				// Proxy requests carry an absolute URI for any host; only its path and query matter.
				if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) target = new Uri(target).PathAndQuery;
				int q = target.IndexOf('?');
				string path = q < 0 ? target : target.Substring(0, q);
				Dictionary<string, string> query = new Dictionary<string, string>();
				if (q >= 0)
					foreach (string kv in target.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
					{
						int e = kv.IndexOf('=');
						query[Uri.UnescapeDataString(e < 0 ? kv : kv.Substring(0, e))] = e < 0 ? "" : Uri.UnescapeDataString(kv.Substring(e + 1));
					}
				string[] seg = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(x => Uri.UnescapeDataString(x)).ToArray();

				object answer;
				lock (gate) answer = Route(method, seg, query, body);
				byte[] data = answer as byte[] ?? (answer == null ? Encoding.UTF8.GetBytes("Not Found")
					: Encoding.UTF8.GetBytes(answer is JsonNode n ? n.ToJsonString(plain) : JsonSerializer.Serialize(answer, plain)));
				int status = answer == null ? 404 : 200;
				string type = answer is byte[] ? (path.EndsWith(".png") || path.EndsWith(".jpg") ? "image/png" : "application/octet-stream")
					: answer == null ? "text/plain" : "application/json; charset=utf-8";
				Console.WriteLine(method + " " + Uri.UnescapeDataString(path) + " " + status);
				Write(s, Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type
					+ "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n"));
				if (method != "HEAD") Write(s, data);
			}
			catch (Exception e)
			{
				Console.WriteLine("request failed: " + e.Message);
			}
		}
	}

	static string ReadLine(Stream s)
	{
		List<byte> line = new List<byte>();
		for (int b; (b = s.ReadByte()) != '\n';)
		{
			if (b < 0) return line.Count == 0 ? null : Encoding.UTF8.GetString(line.ToArray());
			if (b != '\r') line.Add((byte)b);
		}
		return Encoding.UTF8.GetString(line.ToArray());
	}

	static byte[] ReadBody(Stream s, Dictionary<string, string> h)
	{
		if (h.TryGetValue("Content-Length", out string len)) return ReadExact(s, int.Parse(len));
		if (!h.TryGetValue("Transfer-Encoding", out string te) || !te.Contains("chunked")) return new byte[0];
		MemoryStream body = new MemoryStream();
		for (int size; (size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0; ReadLine(s))
			body.Write(ReadExact(s, size));
		while (!string.IsNullOrEmpty(ReadLine(s))) { }
		return body.ToArray();
	}

	static byte[] ReadExact(Stream s, int n)
	{
		byte[] buf = new byte[n];
		for (int got = 0, r; got < n; got += r)
			if ((r = s.Read(buf, got, n - got)) == 0) throw new EndOfStreamException();
		return buf;
	}

	static void Write(Stream s, byte[] b)
	{
		s.Write(b, 0, b.Length);
	}
	#endregion

	// Returns a JsonNode or object (JSON answer), byte[] (file), or null (404). seg: path segments, host ignored.
	static object Route(string method, string[] seg, Dictionary<string, string> q, string body)
	{
		string p = string.Join("/", seg);
		int n = seg.Length;
		if (n == 0) return new JsonObject();                                        // E30 HEAD reachability, empty POST before E24
		if (p.EndsWith(".png") || p.EndsWith(".jpg")) return BlankPng;                 // placeholder art for any image URL
		switch (seg[0])
		{
			case "files": return Files(seg);
			case "api":
				if (n == 5 && seg[1] == "domain")                                       // E1 api/domain/pororo/{D|C}/{gid}
					return new { ret = new { code = 0, msg = "success" }, country = seg[4], cdnurl = baseUrl, https = baseUrl, http = baseUrl };
				if (n == 5 && seg[1] == "cancelsubs") return CancelSubs(Acc(seg[4]));   // E27 api/cancelsubs/pororo/{m}/{d}
				break;
			case "app":
				if (n == 4 && seg[3] == "config") return q.TryGetValue("type", out string t) ? config[t]?.DeepClone() : null;   // E7, E8
				if (n == 5 && method == "GET") return AppInfo(Acc(seg[4]));             // E2 app/pororo/{v}/{m}/{d}
				if (n == 6 && seg[4] == "G") return new { status = 0 };   // E28 push register
				if (n == 4 && method == "DELETE") return new { status = 0 }; // E29 push delete
				break;
			case "init":                                                                 // E3 init/pororo/{m}/{d}/{v}
				return new { initContent = new { id = "pororo_init", file = baseUrl + "files/init.zip", size = Zip("init").Length, fileVersion = (string)app["initVersion"] } };
			case "characters": return catalog["characters"].DeepClone();             // E4
			case "content_pack": return ContentsPack(Acc(seg[3]));                     // E5
			case "banner": return banner.DeepClone();                                  // E6
			case "in-app-product": return products.DeepClone();                        // E9
			case "account":
				if (n == 3) return AccountInfo(Acc(seg[2]));                            // E11 account/pororo/{d}
				if (n == 5 && seg[1] == "restore") return Restore(Acc(seg[4]), body);   // E25 account/restore/pororo/{m}/{d}
				break;
			case "call":
				if (n == 5 && seg[4] == "freeCallList") return FreeInfo(Acc(seg[3]), new JsonObject());   // E13
				if (n == 5) return Call(Acc(seg[4]), q);                                // E12 call/pororo/{m}/{subType}/{d}
				break;
			case "buy": if (n >= 6) return Buy(Acc(seg[5]), seg[2]); break;          // E14 buy/package/{id}/pororo/{m}/{d}/{POROROPHONE|pkgType}
			case "point":
				if (n == 6 && seg[2] == "recommend")                                    // E17 point/reward/recommend/app/pororo/{d}
					return Acc(seg[5]).Rewards.Keys.Where(k => k.StartsWith("RECOMMEND_APP/")).Select(k => new { recommendAppId = k.Substring(14) }).ToArray();
				if (n >= 6) return Reward(Acc(seg[5]), seg[2], n > 6 ? seg[6] : "0");  // E15, E16 point/reward/{code}/pororo/{m}/{d}[/{appId}]
				break;
			case "recommend": return recommend[seg[n - 1]]?.DeepClone() ?? new JsonArray();   // E18 recommend/app/pororo/{m}/{cat}
			case "notice":                                                               // E19 notice/pororo/{m}/{type}/Y/{d}/{page}/{size}
				if (n == 8)
				{
					JsonArray all = notices[seg[3]]?.AsArray() ?? new JsonArray();
					int size = int.Parse(seg[7]), page = int.Parse(seg[6]);
					return new { noticeList = all.Skip((page - 1) * size).Take(size).Select(x => x.DeepClone()).ToArray(), noticeCount = all.Count };
				}
				break;
			case "coupon": if (n == 5) return Coupon(Acc(seg[4]), seg[2], q); break;  // E21, E22 coupon/register/{id}/pororo/{d}
			case "purchase":
				if (n == 3) return Acc(seg[2]).History.DeepClone();                    // E23 purchase/pororo/{d}
				if (n == 5) return Purchase(Acc(seg[3]), seg[4], q, body);             // E24 purchase/pororo/{m}/{d}/{id}
				break;
			case "calnovex": if (n == 7) return new { code = 0 }; break;               // E26 calnovex/stat/pororo/{d}/{login}/{msg}/{id}
		}
		return null;
	}

	static Account Acc(string deviceId)
	{
		if (!accounts.TryGetValue(deviceId, out Account a)) accounts[deviceId] = a = new Account { Points = startPoints };
		return a;
	}

	static JsonNode Find(JsonNode list, string id)
	{
		return list.AsArray().FirstOrDefault(x => (string)x["id"] == id);
	}

	static bool PeriodActive(Account a)
	{
		return a.PassEnd != null && a.PassEnd.Value >= DateTime.Today;
	}

	static int PeriodDayCount(Account a)
	{
		return PeriodActive(a) ? (a.PassEnd.Value - DateTime.Today).Days + 1 : -1;
	}

	#region files
	// files/init.zip, files/<contentId>.zip (from data/init, data/contents/<id>), files/cache/<name>.zip, files/<name> (data/<name>)
	static byte[] Files(string[] seg)
	{
		string name = string.Join("/", seg.Skip(1));
		if (seg.Length == 3 && seg[1] == "cache" && name.EndsWith(".zip"))
		{
			MemoryStream ms = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			using (Stream e = zip.CreateEntry(Path.GetFileNameWithoutExtension(name) + ".png").Open())
				e.Write(BlankPng);
			return ms.ToArray();
		}
		if (seg.Length == 2 && name.EndsWith(".zip")) return Zip(name.Substring(0, name.Length - 4));
		string path = Path.Combine(dataDir, name);
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	static string ContentDir(string id)
	{
		return Path.Combine(dataDir, id == "init" ? "init" : "contents/" + id);
	}

	static byte[] Zip(string id)
	{
		string dir = ContentDir(id);
		if (zips.TryGetValue(dir, out byte[] z)) return z;
		if (!Directory.Exists(dir)) return null;
		MemoryStream ms = new MemoryStream();
		ZipFile.CreateFromDirectory(dir, ms);
		return zips[dir] = ms.ToArray();
	}
	#endregion

	#region account endpoints
	static JsonObject AppInfo(Account a)
	{
		JsonObject o = app.DeepClone().AsObject();
		foreach (string k in new[] { "initVersion", "rewards", "freePoint" }) o.Remove(k);
		if (update != null) { o["lastVer"] = "99.0.0"; o["force"] = update; }
		JsonNode r = app["rewards"];
		o["pororo_pass_guide_max"] = (int)r["PORORO_PASS_GUIDE"]["max"];
		o["pororo_pass_guide_count"] = Count(a, "PORORO_PASS_GUIDE");
		// The day's gift jar: added to the account and sent as the free point on the day's first request.
		bool firstToday = Count(a, "PORORO_GIFTJAR") < (int)r["PORORO_GIFTJAR"]["max"];
		if (firstToday) Reward(a, "PORORO_GIFTJAR", "0");
		o["pororo_free_point"] = firstToday ? (int)r["PORORO_GIFTJAR"]["point"] : 0;
		o["pororo_review_max"] = (int)r["PORORO_REVIEW"]["max"];
		o["pororo_review_count"] = Count(a, "PORORO_REVIEW");
		o["giftjar_max"] = (int)r["PORORO_GIFTJAR"]["max"];
		o["giftjar_Count"] = Count(a, "PORORO_GIFTJAR");
		return FreeInfo(a, o);
	}

	// freePointReward: the free point event while this device has not claimed it, else {}.
	static JsonObject FreeInfo(Account a, JsonObject o)
	{
		JsonNode free = app["freePoint"];
		o["freePointReward"] = Count(a, (string)free["code"]) == 0 ? free.DeepClone() : new JsonObject();
		o["freeCallTime"] = app["freeCallTime"].DeepClone();
		return o;
	}

	// Daily rewards count per day, others for good.
	static string RewardKey(string code)
	{
		JsonNode rule = app["rewards"][code];
		return rule != null && (bool?)rule["daily"] == true ? code + "@" + DateTime.Today.ToString("yyyyMMdd") : code;
	}

	static int Count(Account a, string code)
	{
		return a.Rewards.TryGetValue(RewardKey(code), out int c) ? c : 0;
	}

	static object AccountInfo(Account a)
	{
		return new { point = a.Points, pass = PeriodActive(a) ? a.PassEnd.Value.ToString("yyyyMMdd") : "", periodDayCount = PeriodDayCount(a), subsType = a.SubsType, purchaseDate = a.PurchaseDate };
	}

	static JsonObject ContentsPack(Account a)
	{
		JsonArray contents = new JsonArray(), packages = new JsonArray();
		foreach (JsonNode c in catalog["contents"].AsArray())
		{
			JsonNode o = c.DeepClone();
			string id = (string)c["id"];
			byte[] zip = Zip(id);
			o["file"] = zip == null ? "" : baseUrl + "files/" + id + ".zip";
			o["size"] = zip == null ? 0 : zip.Length;
			o["uncompressSize"] = zip == null ? 0 : Directory.GetFiles(ContentDir(id), "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
			o["purchased"] = a.Bought.Contains(id);
			contents.Add(o);
		}
		foreach (JsonNode p in catalog["packages"].AsArray())
		{
			JsonNode o = p.DeepClone();
			o["purchased"] = a.Bought.Contains((string)p["id"]);
			packages.Add(o);
		}
		return new JsonObject { ["pororoPhone"] = contents, ["package_bundle"] = packages };
	}

	// E12: a call costs the callPoint of its character (the id cut 2 characters before its last '_');
	// free during a pass or period and for evt=callfree; a replay of the same id and time is not charged twice.
	static object Call(Account a, Dictionary<string, string> q)
	{
		string id = q.GetValueOrDefault("callid", ""), key = "call|" + id + "|" + q.GetValueOrDefault("time", "");
		int cut = id.LastIndexOf('_') - 2;
		JsonNode character = cut > 0 ? Find(catalog["characters"], id.Substring(0, cut)) : null;
		int cost = character != null ? (int)character["callPoint"] : int.Parse((string)config["TXT"]["appConfigList"][""] ?? "5");
		if (PeriodActive(a) || q.GetValueOrDefault("evt") == "callfree" || a.Done.Contains(key)) cost = 0;
		if (a.Points < cost) return new { status = 1, point = a.Points };
		a.Points -= cost;
		a.Done.Add(key);
		return new { status = 0, point = a.Points };
	}

	// E14: buys a package or a content with points; a package also owns its contents.
	static object Buy(Account a, string id)
	{
		JsonNode item = Find(catalog["packages"], id) ?? Find(catalog["contents"], id);
		if (item == null) return null;
		if (a.Bought.Contains(id)) return new { status = 0, point = a.Points };
		int price = (int)item["price"];
		if (a.Points < price) return new { status = 1, point = a.Points };
		a.Points -= price;
		a.Bought.Add(id);
		foreach (JsonNode c in item["contentPacks"]?.AsArray() ?? new JsonArray()) a.Bought.Add((string)c);
		return new { status = 0, point = a.Points };
	}

	// E15/E16: each code pays its rule's points up to its max (per day when daily); RECOMMEND_APP pays the app's points once per app.
	static object Reward(Account a, string code, string appId)
	{
		int point = 0, max = 0;
		string key = RewardKey(code);
		if (code == "RECOMMEND_APP")
		{
			JsonNode ra = recommend.AsObject().SelectMany(c => c.Value.AsArray()).FirstOrDefault(x => (string)x["recommendAppId"] == appId);
			if (ra != null) { point = (int)ra["point"]; max = 1; key = code + "/" + appId; }
		}
		else if (app["rewards"][code] != null)
		{
			point = (int)app["rewards"][code]["point"];
			max = (int)app["rewards"][code]["max"];
		}
		int count = a.Rewards.GetValueOrDefault(key);
		if (count >= max) return new { status = 1, reward = 0, point = a.Points, message = max == 0 ? "unknown reward" : "already rewarded" };
		a.Rewards[key] = count + 1;
		a.Points += point;
		return new { status = 0, reward = point, point = a.Points, message = point + " points" };
	}

	// E21 registers a coupon once per device (8201 unknown, 8202 used); E22 (name and tel) takes the winner's details for a PRIZE coupon.
	static object Coupon(Account a, string id, Dictionary<string, string> q)
	{
		JsonNode c = Find(coupons, id);
		if (q.ContainsKey("name"))
		{
			if (c == null || (string)c["type"] != "PRIZE" || !a.Coupons.Contains(id) || !a.Prizes.Add(id)) return new { status = 8201 };
			Console.WriteLine("prize " + id + ": " + q["name"] + " " + q.GetValueOrDefault("tel"));
			return new { status = 0 };
		}
		if (c == null) return new { status = 8201 };
		if (!a.Coupons.Add(id)) return new { status = 8202 };
		a.Points += (int)c["point"];
		return new { status = 0, type = (string)c["type"], point = (int)c["point"] };
	}

	// E24: POINT adds its points, PERIOD extends the pass by its days; the same product and time counts once.
	static object Purchase(Account a, string productId, Dictionary<string, string> q, string receipt)
	{
		JsonNode p = Find(products, productId);
		if (p == null) return null;
		string key = "buy|" + productId + "|" + q.GetValueOrDefault("time", "");
		if (a.Done.Add(key))
		{
			Apply(a, p);
			a.History.Add(new JsonObject { ["type"] = (string)p["type"], ["title"] = (string)p["title"], ["purchaseDate"] = a.PurchaseDate });
			if (receipt != "") receipts[receipt] = productId;
		}
		return new { pass = PeriodActive(a) ? a.PassEnd.Value.ToString("yyyyMMdd") : "", productType = (string)p["type"], subsType = (string)p["subsType"],
			periodDayCount = PeriodDayCount(a), purchaseDate = a.PurchaseDate, point = a.Points, adYn = (string)app["adYn"], applyEventYN = "N" };
	}

	static void Apply(Account a, JsonNode p)
	{
		a.PurchaseDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		if ((string)p["type"] == "POINT") { a.Points += (int)p["point"]; return; }
		a.PassEnd = (PeriodActive(a) ? a.PassEnd.Value : DateTime.Today.AddDays(-1)).AddDays((int)p["days"]);
		a.SubsType = (string)p["subsType"];
	}

	// E25: a receipt sent to E24 (by any device) gives its pass or period to this device when it has none.
	static object Restore(Account a, string element)
	{
		string pid = element == "" ? null : receipts.FirstOrDefault(r => element.Contains(r.Key) || r.Key.Contains(element)).Value;
		JsonNode p = pid == null ? null : Find(products, pid);
		if (p == null || (string)p["type"] != "PERIOD" || PeriodActive(a)) return new { status = 1 };
		Apply(a, p);
		return new { status = 0 };
	}

	// E27: a subscription bought today ends at once (isToday 1); otherwise it runs to its end (isToday 0).
	static object CancelSubs(Account a)
	{
		bool today = PeriodActive(a) && a.PurchaseDate.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"));
		if (today) { a.PassEnd = null; a.SubsType = ""; }
		return new { status = 0, isToday = today ? 1 : 0 };
	}
	#endregion
}
