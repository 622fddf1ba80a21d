// The host's part, not the game: what Unity's player does to start the game. It points the
// game at a game server, builds the Start scene (and the Loading scene whenever the game loads
// it), runs frames, clicks the Welcome screen's login button (the device's sign-in activity
// signs in the user), then "enter game" on the server screen, and stops when GameControl asks for
// "City Base".
//   Player [host:port] [user]   no address: it starts a stand-in game server of its own;
//                               PLAYER_LOG=1 in the environment echoes the game's log
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Player
{
    static int Main(string[] args)
    {
        string address = null;
        string user = "commander";
        foreach (string arg in args)
        {
            if (arg.Contains(':')) address = arg;
            else user = arg;
        }
        GameServer server = null;
        if (address == null)
        {
            server = new GameServer();
            address = server.Address;
            Console.WriteLine("started a stand-in game server on " + address);
        }
        Engine.EchoLog = Environment.GetEnvironmentVariable("PLAYER_LOG") != null;
        NetworkUtil.m_loginUrl = address;
        Console.WriteLine("game server: " + address);
        bool done = SignIn(user, Console.WriteLine);
        if (done)
        {
            Console.WriteLine("player: " + User.m_playerInfo.playerName + ", level " + User.m_playerInfo.level);
            UserResource r = User.m_resource;
            Console.WriteLine("resources: gold " + r.gold.currentValue + ", crystal " + r.crystal.currentValue +
                ", iron " + r.iron.currentValue + ", lead " + r.lead.currentValue + ", titanium " + r.titanium.currentValue +
                ", oil " + r.oil.currentValue + ", physical " + r.physical + ", prestige " + r.prestige);
        }
        else
        {
            CommonUIManager ui = CommonUIManager.Instance;
            if (ui.m_messageTip.isShow)
                Console.WriteLine("shown: " + ui.m_messageTip.m_titleLabel.text + ": " + ui.m_messageTip.m_messageLabel.text);
            if (ui.m_networkTip.isShow)
                Console.WriteLine("shown: " + ui.m_networkTip.title + ": " + ui.m_networkTip.message);
        }
        foreach (Engine.LogEntry e in Engine.Errors)
            Console.WriteLine("game error: " + e);
        Engine.Quit();
        if (server != null) server.Dispose();
        return done ? 0 : 1;
    }

    /// <summary>
    /// Builds the Start scene, and from now on each scene the game loads (Start again, Loading),
    /// as Unity's player does. say hears a line per scene.
    /// </summary>
    public static StartScene Boot(Action<string> say)
    {
        Engine.LevelLoaded += name =>
        {
            if (name == "Start")
            {
                StartScene.Build();
                say("loaded the Start scene again");
            }
            if (name == "Loading")
            {
                LoadingScene.Build();
                string next = GameControl.m_self.LoadSceneName;
                say("loaded the Loading scene" + (string.IsNullOrEmpty(next) ? ": data sync" : ", on to " + next));
            }
        };
        StartScene start = StartScene.Build();
        say("built the Start scene");
        return start;
    }

    /// <summary>
    /// Runs the start path from the Start scene until GameControl asks for scene (the City Base,
    /// unless told otherwise), signing in user; NetworkUtil.m_loginUrl must name the server. say
    /// hears a line per step. False if a step does not come within its time.
    /// </summary>
    public static bool SignIn(string user, Action<string> say, string scene = "City Base")
    {
        Engine.AndroidUserName = user;
        StartScene start = Boot(say);
        if (!Step(say, "the Welcome screen shows", () => StartScene.Ready(start.Welcome.mLoginButton))) return false;
        start.ClickLogin();
        say("clicked login; the sign-in activity signs in " + user);
        if (!Step(say, "the server screen shows", () => StartScene.Ready(start.ChooseServer.m_enterGameButton))) return false;
        say("server: " + start.ChooseServer.m_serverItem.m_nameLabel.text + " at " + NetworkUtil.m_serverUrl);
        start.ClickEnterGame();
        say("clicked enter game");
        if (!Step(say, "GameControl asks for " + scene, () => GameControl.m_self.LoadSceneName == scene)) return false;
        List<string> sent = new List<string>();
        foreach (Engine.LogEntry e in Engine.Logs)
            if (e.Message.StartsWith("send data: ")) sent.Add(e.Message.Substring(11));
        say("commands sent: " + string.Join(" ", sent));
        return true;
    }

    static bool Step(Action<string> say, string what, Func<bool> done)
    {
        bool ok = Engine.RunUntil(done, 30f);
        say((ok ? "" : "gave up waiting: ") + what);
        return ok;
    }
}
