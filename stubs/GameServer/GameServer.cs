// Stand-in of the game's server: not the real server, which cannot be had. It answers the
// client's HTTP POSTs on 127.0.0.1 and keeps no game rules. The request is the one form field that
// NetWorkManager sends ({cmd, cmd_type, sk, body}); the reply to command N is
// {"cmd":N+1,"cmd_type":2,"body":...}, its body taken from a reply a test set, else from
// replies/N.json, else from the project's own expected replies (NetworkDebugCmd); or, where a test
// set an error code, {"cmd":N+1,"error_code":code,"msg":...} with no body. A reply that lists
// zone servers names this server instead; the heartbeat of replies/1138.json tells its serverTime
// plus the seconds since the server started.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<int, string> replies = new Dictionary<int, string>();
    readonly Dictionary<int, int> errors = new Dictionary<int, int>();
    readonly List<JsonData> requests = new List<JsonData>();
    readonly Stopwatch clock = Stopwatch.StartNew();

    public int Port { get; private set; }

    /// <summary>host:port, as NetworkUtil.m_loginUrl takes it.</summary>
    public string Address { get { return "127.0.0.1:" + Port; } }

    public GameServer(int port = 0)
    {
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        Port = port;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    /// <summary>The requests received so far, oldest first.</summary>
    public List<JsonData> Requests
    {
        get { lock (requests) return new List<JsonData>(requests); }
    }

    /// <summary>The command ids received so far, oldest first.</summary>
    public List<int> Commands
    {
        get { return Requests.ConvertAll(r => (int)r["cmd"]); }
    }

    /// <summary>Answers command cmd with this body from now on (null: the usual body again).</summary>
    public void SetReply(int cmd, string body)
    {
        lock (replies)
        {
            replies[cmd] = body;
            errors.Remove(cmd);
        }
    }

    /// <summary>Answers command cmd with this error code instead of a body from now on.</summary>
    public void SetError(int cmd, int code)
    {
        lock (replies) errors[cmd] = code;
    }

    public string Reply(int cmd)
    {
        string body;
        int error;
        lock (replies)
        {
            replies.TryGetValue(cmd, out body);
            if (errors.TryGetValue(cmd, out error))
                return "{\"cmd\":" + NET_COMMAND.GetRequestCmdId(cmd) + ",\"error_code\":" + error + ",\"msg\":\"stand-in error\"}";
        }
        string file = Path.Combine(AppContext.BaseDirectory, "replies", cmd + ".json");
        bool own = body == null && File.Exists(file);
        if (own)
            body = File.ReadAllText(file);
        JsonData reply;
        if (body != null)
        {
            reply = new JsonData();
            reply["cmd"] = NET_COMMAND.GetRequestCmdId(cmd);
            reply["cmd_type"] = (int)SERVER_TYPE.ROOM;
            reply["body"] = JsonMapper.ToObject(body);
        }
        else
        {
            reply = JsonMapper.ToObject(NetworkDebugCmd.GetDebugCmdStr(cmd));
        }
        if (reply.ContainsKey("body") && reply["body"].IsObject && reply["body"].ContainsKey("zone_svr"))
        {
            JsonData zones = reply["body"]["zone_svr"];
            for (int i = 0; i < zones.Count; i++)
            {
                zones[i]["ip"] = "127.0.0.1";
                zones[i]["port"] = Port;
            }
        }
        if (own && reply["body"].ContainsKey("serverTime"))
            reply["body"]["serverTime"] = (long)reply["body"]["serverTime"] + (long)clock.Elapsed.TotalSeconds;
        return reply.ToJson();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string answer;
            try
            {
                string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JsonData request = JsonMapper.ToObject(WebUtility.UrlDecode(form.Substring(form.IndexOf('=') + 1)));
                lock (requests) requests.Add(request);
                answer = Reply((int)request["cmd"]);
                context.Response.StatusCode = 200;
            }
            catch (Exception e)
            {
                answer = e.Message;
                context.Response.StatusCode = 500;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }

    static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine("game server on " + server.Address);
        Thread.Sleep(Timeout.Infinite);
    }
}
