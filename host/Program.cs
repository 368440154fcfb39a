// The start program: the engine's part. It registers the scene builders, loads scene 0, runs the
// frames, takes taps and keys as typed commands and prints the screen as text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        var host = new GameHost(Console.Out);
        host.Start();
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
        {
            host.Command(line);
        }
    }
}

public class GameHost
{
    readonly TextWriter output;

    public GameHost(TextWriter output)
    {
        this.output = output;
    }

    public bool Ended => World.quit;

    /// <summary>A fresh world and fresh stand-ins, scene 0 loaded and one frame run.</summary>
    public string Start()
    {
        World.log = output;
        World.Reset();
        RewardBasedVideoAd.Reset();
        UnityPurchasing.answersPaid = false;
        Scenes.Register();
        World.LoadScene(0);
        return Frame();
    }

    /// <summary>Runs one command, then one frame, and returns the screen it printed.</summary>
    public string Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        GameObject target = World.objects.FirstOrDefault(o => o.name == arg && o.activeInHierarchy && (words[0] != "click" || o.GetComponent<Button>() != null));
        switch (words[0])
        {
            case "click" when target != null:
                target.GetComponent<Button>().onClick();
                break;
            case "down" when target != null:
                target.components.OfType<IPointerDownHandler>().ToList().ForEach(h => h.OnPointerDown(new PointerEventData()));
                break;
            case "up" when target != null:
                target.components.OfType<IPointerUpHandler>().ToList().ForEach(h => h.OnPointerUp(new PointerEventData()));
                break;
            case "key" when Enum.TryParse(arg, out KeyCode key):
                Input.Press(key);
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / 0.02f) && !World.quit; i++)
                {
                    World.Frame();
                }
                break;
            default:
                Debug.Log("Cannot do: " + line);
                break;
        }
        return Frame();
    }

    string Frame()
    {
        if (World.quit)
        {
            return "";
        }
        int scene = World.sceneIndex;
        World.Frame();
        if (World.sceneIndex != scene)
        {
            World.Frame();
        }
        var screen = new StringBuilder("scene " + World.sceneIndex + "\n");
        foreach (GameObject o in World.objects.Where(o => o.activeInHierarchy))
        {
            var parts = o.components.Select(c => c switch
            {
                Text t => "text \"" + t.text + "\"",
                Slider s => "slider " + s.value.ToString("0.00", CultureInfo.InvariantCulture),
                Image i => "image " + (i.sprite != null ? i.sprite.name : "fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)),
                Button _ => "button",
                _ => null
            }).Where(p => p != null).ToList();
            if (new[] { "Player", "Enemy", "Boss", "Boss2" }.Contains(o.tag))
            {
                parts.Add(o.tag + " x=" + o.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (parts.Count > 0)
            {
                screen.Append("  " + o.name + ": " + string.Join(", ", parts) + "\n");
            }
        }
        output.Write(screen);
        return screen.ToString();
    }
}
