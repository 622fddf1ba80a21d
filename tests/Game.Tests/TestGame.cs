// A game to test on. Inside Sandbox.Run, `using TestGame game = new TestGame();` gives the game
// fresh temp folders (Application.persistentDataPath and dataPath), a new stand-in game server on a
// free port (game.Server: SetReply before the request, then Commands and Requests) with
// NetworkUtil.m_loginUrl pointed at it. game.SignIn(user) then runs the real start path with the
// Player's scene builders (stubs/Player): the Start scene, the Welcome screen's login click, the
// device sign-in of user, "enter game", the Loading scene's data sync, until GameControl asks for
// "City Base" (or the scene named); it returns false if a step never comes, and game.Steps lists
// the steps seen. game.Boot() only builds the Start scene (and the scenes loaded later).
// From there a test goes on with Engine.RunFrame/RunUntil. Dispose stops the server.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public sealed class TestGame : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly List<string> Steps = new List<string>();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public TestGame()
    {
        Engine.PersistentDataPath = Path.Combine(folder, "persistent");
        Engine.DataPath = Path.Combine(folder, "Data");
        NetworkUtil.m_loginUrl = Server.Address;
    }

    public bool SignIn(string user = "tester", string scene = "City Base")
    {
        return Player.SignIn(user, Steps.Add, scene);
    }

    public StartScene Boot()
    {
        return Player.Boot(Steps.Add);
    }

    public void Dispose()
    {
        Server.Dispose();
        Directory.Delete(folder, true);
    }
}
