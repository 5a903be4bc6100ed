// Stands in for the game's servers on 127.0.0.1: the login server (HTTP, cmd 5, 6, 7 and 9), the game
// server (TCP) and the asset server (files over HTTP). It holds no game rules: it answers from a scenario.
//   dotnet run --project stubs/Servers -- SCENARIO [--login 18080] [--assets 18081] [--game 18090] [--cmd6-result N]
// --cmd6-result sets "result" in every cmd 6 reply (2: the account is not activated). The activation
// code (cmd 9) is always refused with {"result":0}, whatever the scenario says.
// Game packets: int32 total length in bytes (header included), int16 protocol number, then the fields:
// byte 1 byte, short int16, int int32, long int64, string int16 byte count + UTF-8; big-endian throughout.
// Scenario: JSON (// comments allowed), every part optional:
//   "http":     { "CMD": [reply, ...] }   the login server's replies to cmd CMD (any JSON, sent as it is)
//   "game":     { "PROTOCOL": [[packet, ...], ...] }   the reply sets to a received packet
//               a packet is [protocol, "T:value", ...], T being b byte, h short, i int, l long, s string;
//               a key "PROTOCOL FIELDS" (the first fields as the log prints them, "15003 b:2") answers only
//               such packets: the longest key that matches is used
//   "requests": { "PROTOCOL": "sbi" }     field types (same letters) to print a received packet by;
//                                          undeclared fields print as hex
//   "assets":   { "/URL/PREFIX/": "path" } a request path starting with the prefix is served from path +
//                                          the rest of the URL (relative to the scenario; first match wins)
// A list of replies (or reply sets) is used in turn, the last one repeating. Every request is printed.
// Beside it: scenario.json (a new user from the login into the game) and Version (the asset server's
// version list: one line per version step of name|type|change|sizeKB|life groups).
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;

if (args.Length == 0)
{
	Console.Error.WriteLine("usage: Servers SCENARIO [--login PORT] [--assets PORT] [--game PORT] [--cmd6-result N]");
	return 1;
}
var opt = new Dictionary<string, string> { ["--login"] = "18080", ["--assets"] = "18081", ["--game"] = "18090" };
for (int i = 1; i + 1 < args.Length; i += 2)
	opt[args[i]] = args[i + 1];
string dir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
JsonNode scenario = JsonNode.Parse(File.ReadAllText(args[0]), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
var turns = new Dictionary<string, int>();
int loginPort = int.Parse(opt["--login"]);

var http = new HttpListener();
http.Prefixes.Add($"http://127.0.0.1:{loginPort}/");
http.Prefixes.Add($"http://127.0.0.1:{opt["--assets"]}/");
http.Start();
var tcp = new TcpListener(IPAddress.Loopback, int.Parse(opt["--game"]));
tcp.Start();
Console.WriteLine($"login server  http://127.0.0.1:{loginPort}/loginServer/l.d\nasset server  http://127.0.0.1:{opt["--assets"]}/\ngame server   127.0.0.1:{opt["--game"]}");
_ = Task.Run(async () =>
{
	while (true)
	{
		var c = await http.GetContextAsync();
		try { Serve(c); }
		catch (Exception e) { Console.WriteLine(e.Message); }
		c.Response.Close();
	}
});
while (true)
{
	var client = tcp.AcceptTcpClient();
	new Thread(() => Talk(client)) { IsBackground = true }.Start();
}

JsonNode Next(string part, string key)
{
	if (scenario[part]?[key] is not JsonArray list || list.Count == 0)
		return null;
	lock (turns)
	{
		turns.TryGetValue(part + key, out int n);
		turns[part + key] = n + 1;
		return list[Math.Min(n, list.Count - 1)];
	}
}

void Serve(HttpListenerContext c)
{
	byte[] body;
	if (c.Request.LocalEndPoint.Port == loginPort)
	{
		var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
		Console.WriteLine("login <- " + string.Join(" ", form.AllKeys.Select(k => k + "=" + form[k])));
		string cmd = form["cmd"] ?? "";
		JsonNode reply = cmd == "9" ? new JsonObject { ["result"] = 0 } : Next("http", cmd)?.DeepClone();
		if (cmd == "6" && reply is JsonObject o && opt.TryGetValue("--cmd6-result", out string result))
			o["result"] = int.Parse(result);
		string text = reply?.ToJsonString() ?? "{}";
		Console.WriteLine("login -> " + text);
		body = Encoding.UTF8.GetBytes(text);
	}
	else
	{
		string path = c.Request.Url.AbsolutePath;
		var map = (scenario["assets"] as JsonObject ?? new JsonObject()).FirstOrDefault(m => path.StartsWith(m.Key));
		string file = map.Key == null ? "" : Path.Combine(dir, (string)map.Value + path[map.Key.Length..]);
		bool found = File.Exists(file);
		Console.WriteLine($"asset <- {path} {(found ? file : "not found")}");
		if (!found)
		{
			c.Response.StatusCode = 404;
			return;
		}
		body = File.ReadAllBytes(file);
	}
	c.Response.ContentLength64 = body.Length;
	c.Response.OutputStream.Write(body);
}

void Talk(TcpClient client)
{
	Console.WriteLine("game: connected");
	var s = client.GetStream();
	var head = new byte[4];
	try
	{
		while (true)
		{
			s.ReadExactly(head);
			var p = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
			head.CopyTo(p, 0);
			s.ReadExactly(p, 4, p.Length - 4);
			int protocol = BinaryPrimitives.ReadUInt16BigEndian(p.AsSpan(4));
			string key = $"{protocol} {Decode(protocol, p)}";
			Console.WriteLine("game <- " + key);
			key = key.TrimEnd();
			JsonNode found;
			while ((found = Next("game", key)) == null && key.Contains(' '))
				key = key[..key.LastIndexOf(' ')];
			if (found is not JsonArray set)
				continue;
			var output = new MemoryStream();
			foreach (JsonNode packet in set)
			{
				output.Write(Encode(packet.AsArray()));
				Console.WriteLine("game -> " + string.Join(" ", packet.AsArray()));
			}
			s.Write(output.ToArray());
		}
	}
	catch (Exception e)
	{
		if (e is not IOException)
			Console.WriteLine(e.Message);
	}
	client.Close();
	Console.WriteLine("game: disconnected");
}

byte[] Encode(JsonArray packet)
{
	var b = new List<byte> { 0, 0, 0, 0 };
	void Put(long v, int n)
	{
		for (int k = n - 1; k >= 0; k--)
			b.Add((byte)(v >> 8 * k));
	}
	Put((int)packet[0], 2);
	foreach (string f in packet.Skip(1).Select(f => (string)f))
	{
		if (f[0] == 's')
		{
			byte[] u = Encoding.UTF8.GetBytes(f[2..]);
			Put(u.Length, 2);
			b.AddRange(u);
		}
		else
			Put(long.Parse(f[2..]), f[0] switch { 'b' => 1, 'h' => 2, 'i' => 4, 'l' => 8, _ => throw new FormatException(f) });
	}
	byte[] a = b.ToArray();
	BinaryPrimitives.WriteInt32BigEndian(a, a.Length);
	return a;
}

string Decode(int protocol, byte[] p)
{
	var fields = new List<string>();
	int at = 6;
	long Get(int n)
	{
		long v = 0;
		for (int k = 0; k < n; k++)
			v = v << 8 | p[at++];
		return v;
	}
	try
	{
		foreach (char t in (string)scenario["requests"]?[protocol.ToString()] ?? "")
		{
			if (t == 's')
			{
				int n = (int)Get(2);
				fields.Add($"s:\"{Encoding.UTF8.GetString(p, at, n)}\"");
				at += n;
			}
			else
				fields.Add(t + ":" + t switch { 'b' => Get(1), 'h' => (short)Get(2), 'i' => (int)Get(4), _ => Get(8) });
		}
	}
	catch (Exception) { fields.Add("(shorter than declared)"); }
	if (at < p.Length)
		fields.Add("hex:" + Convert.ToHexString(p, at, p.Length - at));
	return string.Join(" ", fields);
}
