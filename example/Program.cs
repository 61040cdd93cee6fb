// The start: plays the engine's part for the game on the stand-in. It lays out the scenes of the
// build list, starts in the Lobby and runs frames of 1/60 s from commands typed one a line:
//   hold <key> [<key> ...] <frames>   hold keys for that many frames, then release them
//   wait <frames>                     run that many frames
//   call <Component>.<Method> [args]  call a public method, as a button, slider or dropdown does
//   type <Component>.<field> <text>   type into that input field (one frame)
// After each command it prints the UI texts that changed (also to empty) or came back into view;
// the engine's logs and sounds are printed as they happen. It ends at the end of input or when
// the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
    static string scene;

    static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Lobby");
        Frames(1);
        Show();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Show();
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "hold":
                var keys = words.Skip(1).Take(words.Length - 2).Select(k => Enum.Parse<KeyCode>(k, true)).ToList();
                keys.ForEach(Host.Hold);
                Frames(int.Parse(words[^1]));
                keys.ForEach(Host.Release);
                Frames(1);
                break;
            case "wait":
                Frames(int.Parse(words[1]));
                break;
            case "call":
                var (target, methodName) = Find(words[1]);
                var method = target.GetType().GetMethod(methodName);
                var args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[2 + i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                method.Invoke(target, args);
                break;
            case "type":
                var (holder, fieldName) = Find(words[1]);
                ((TMP_InputField)holder.GetType().GetField(fieldName).GetValue(holder)).text = string.Join(" ", words.Skip(2));
                Frames(1);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static (Component, string) Find(string path)
    {
        string[] parts = path.Split('.');
        var type = typeof(MainMenu).Assembly.GetType(parts[0]);
        var component = (Component)typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
        if (!component)
        {
            throw new InvalidOperationException("no " + parts[0] + " in the scene");
        }
        return (component, parts[1]);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Host.QuitRequested; i++)
        {
            // A millisecond a frame lets the web requests answer while frames run.
            System.Threading.Thread.Sleep(1);
            Host.Frame();
            Animate();
        }
    }

    // What the animations do: the knight's sword hitbox is on while Attacking and faces the last
    // move, and the archer's arrow rotator turns to the last move.
    static void Animate()
    {
        var sword = UnityEngine.Object.FindObjectOfType<DamageEnemy>();
        if (sword)
        {
            var anim = sword.transform.parent.GetComponent<Animator>();
            sword.GetComponent<BoxCollider2D>().enabled = anim.GetBool("Attacking");
            sword.transform.localPosition = new Vector3(anim.GetFloat("LastMoveX"), anim.GetFloat("LastMoveY"), 0f);
        }
        var archer = UnityEngine.Object.FindObjectOfType<Archer>();
        if (archer)
        {
            var anim = archer.GetComponent<Animator>();
            float x = anim.GetFloat("LastMoveX"), y = anim.GetFloat("LastMoveY");
            archer.GetComponent<PlayerController>().arrowRotator.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(y, x == 0f && y == 0f ? 1f : x) * Mathf.Rad2Deg);
        }
    }

    static void Show()
    {
        if (scene != Host.ActiveScene)
        {
            scene = Host.ActiveScene;
            shown.Clear();
            Console.WriteLine("scene: " + scene);
        }
        // A text whose object has left the scene is forgotten, so it prints again when it comes back.
        var present = Host.Scene.ToList();
        foreach (var gone in shown.Keys.Where(label => !present.Contains(label.gameObject)).ToList())
        {
            shown.Remove(gone);
        }
        foreach (var go in present)
        {
            Component label = (Component)go.GetComponent<TextMeshProUGUI>() ?? go.GetComponent<Text>();
            string text = go.GetComponent<TextMeshProUGUI>()?.text ?? go.GetComponent<Text>()?.text;
            if (label && (shown.TryGetValue(label, out var last) ? last != text : text != ""))
            {
                shown[label] = text;
                Console.WriteLine("  [" + go.name + "] " + text.Replace("\n", " / "));
            }
        }
    }
}
