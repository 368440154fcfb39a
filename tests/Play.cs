using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started by the start program over a fresh data folder, driven by its typed commands.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly StringWriter log = new StringWriter();
    public readonly GameHost host;
    public readonly string data;
    public string screen;

    public Play(string data = null)
    {
        this.data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("GAME_DATA", this.data);
        Environment.SetEnvironmentVariable("WEB_HOST", null);
        host = new GameHost(log);
        screen = host.Start();
    }

    public static int Coins => Database.instance.GetCoin();

    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    public string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            screen = host.Command(command);
        }
        return screen;
    }

    /// <summary>From the first start: loading, main menu, map selection, the map, and the shop.</summary>
    public Play ToShop(int map = 0)
    {
        Do("wait 6");
        if (map > 0)
        {
            Database.instance.SetAllowUnlockMap(map);
        }
        Do("click GamePlay", "click Map" + map);
        Assert.StartsWith("scene 3", screen);
        return this;
    }

    /// <summary>On to the shop's Play and the loading screen, into the map's level.</summary>
    public Play ToLevel(int map = 0)
    {
        ToShop(map).Do("click ButtonPlayGame", "wait 6.5");
        Assert.StartsWith("scene " + (map + 4), screen);
        return this;
    }

    /// <summary>Holds Button_Left or Button_Right until the player stands at x.</summary>
    public void WalkTo(float x)
    {
        string button = x < Player.transform.position.x ? "Button_Left" : "Button_Right";
        Do("down " + button);
        for (int i = 0; i < 200 && Math.Abs(Player.transform.position.x - x) > 0.1f; i++)
        {
            Do("wait 0.02");
        }
        Do("up " + button);
    }

    /// <summary>Serves HTTP answers on loopback and points WEB_HOST at them.</summary>
    public static TcpListener Serve(string status)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                using (TcpClient client = await listener.AcceptTcpClientAsync())
                {
                    NetworkStream stream = client.GetStream();
                    await stream.ReadAsync(new byte[4096]);
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(answer, 0, answer.Length);
                }
            }
        });
        Environment.SetEnvironmentVariable("WEB_HOST", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        return listener;
    }

    /// <summary>Points WEB_HOST at a loopback port that nothing listens on.</summary>
    public static void ServeNothing()
    {
        Serve("200 OK").Stop();
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
