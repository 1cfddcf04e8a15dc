// The host's part of a scene: builds a few scripts into GameObjects with their fields wired,
// runs the player loop for four seconds and prints what the digits show each second.
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
    // Adds a script to a new GameObject and wires its fields before it is enabled, as a loaded scene does.
    public static T Make<T>(string name, Action<T> wire) where T : MonoBehaviour, new()
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T script = go.AddComponent<T>();
        wire(script);
        go.SetActive(true);
        return script;
    }

    // A NumberSprite with its digit sprites, sprite 0 rightmost.
    public static NumberSprite Digits(string name, int count)
    {
        var sprites = Enumerable.Range(0, count).Select(i => new GameObject(name + i).AddComponent<UISprite>()).ToArray();
        for (int i = 0; i < count; i++) sprites[i].transform.localPosition = new Vector3(-10 * i, 0, 0);
        return Make<NumberSprite>(name, n => { n.guisv_sprites = sprites; n.gstrv_name = "num_"; n.gbv_hideInvalid = true; });
    }

    // The digits shown, highest first.
    public static string Read(NumberSprite n)
    {
        return string.Concat(n.guisv_sprites.Where(s => s.enabled).Reverse().Select(s => s.spriteName.Substring(n.gstrv_name.Length)));
    }

    static void Main()
    {
        const int port = 8765;
        using (new GameServer(port))
        {
            var challenge = Make<EveryChallenge>("DailyChallenge", c =>
            {
                c.hour = Digits("hour", 2);
                c.minute = Digits("minute", 2);
                c.second = Digits("second", 2);
                c.urlServer = "http://127.0.0.1:" + port + "/";
            });
            var countDown = Make<CountDown>("CountDown", c => { c.gsv_count = Digits("count", 1); c.gvv_initSize = new Vector3(2, 2, 1); c.gfv_scalseSpeed = 1; });
            // Frames of an eighth of a second, so that the clocks add up exactly.
            for (int frame = 1; frame <= 33; frame++)
            {
                Engine.Step(0.125f);
                if (frame == 1) Console.WriteLine("0s: countdown {0}", Read(countDown.gsv_count));
                else if (frame % 8 == 1)
                {
                    Console.WriteLine("{0}s: countdown {1}, daily challenge {2}:{3}:{4} left", frame / 8,
                        countDown.gameObject.activeSelf ? Read(countDown.gsv_count) : "done",
                        Read(challenge.hour), Read(challenge.minute), Read(challenge.second));
                }
            }
        }
    }
}
