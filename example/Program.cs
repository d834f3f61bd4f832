// The start: plays the game from typed commands, one a line, and prints the screen as text after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Plays until the input ends or the game has quit. Run returns null for commands that ran, so
    /// only refusals and unknown commands are printed. The screen is printed again after every
    /// line, whatever Run returned.
    /// </summary>
    public static void Main()
    {
        Scenes.Start();
        Console.Write(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string said = Run(line);
            if (said != null)
                Console.WriteLine(said);
            Console.Write(Screen());
        }
    }

    /// <summary>
    /// The verb is the first word and the name the second. The seconds come from the last word,
    /// read as an invariant-culture number, and stay 0 if that word is not a number. For example,
    /// "click Exit" gives 0, while "drag RightBox 5" gives 5: that is 300 frames of OnMouseDrag,
    /// followed by one frame carrying OnMouseUp.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.ElementAtOrDefault(0), name = words.ElementAtOrDefault(1);
        float.TryParse(words.LastOrDefault(), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
        GameObject target = GameObject.Find(name);
        switch (verb)
        {
            case "click" when target:
                return Wait(0, () => Engine.Send(target, "OnMouseDown", "OnMouseUp"));
            case "drag" when target:
                Wait(seconds, () => Engine.Send(target, "OnMouseDrag"));
                return Wait(0, () => Engine.Send(target, "OnMouseUp"));
            // A null name becomes an empty string because Dictionary throws on a null key. A
            // registered button works only while the object it sits under is among the active
            // objects, so buttons from a scene that has been left are refused too.
            case "press" when Scenes.buttons.TryGetValue(name ?? "", out var button):
                if (!Engine.objects.Contains(button.under))
                    return name + " can't be pressed now";
                return Wait(0, button.onClick);
            // Reached when a guard above fails, for example when the name finds no active object.
            case "click" or "drag" or "press":
                return "nothing active is named " + name;
            case "key" when Enum.TryParse(name, out KeyCode key):
                Engine.held.Add(key);
                Wait(seconds);
                Engine.held.Remove(key);
                return null;
            case "wait":
                return Wait(seconds);
        }
        return "unknown command: " + command;
    }

    /// <summary>
    /// Runs max(1, round(seconds × 60)) frames of 1/60 s each, handing the input to every frame.
    /// For example, 0.1 gives 6 frames, and 0 still gives 1. The loop stops early once the game
    /// quits.
    /// </summary>
    static string Wait(float seconds, Action input = null)
    {
        for (int frame = 0; frame < Math.Max(1, Math.Round(seconds * 60)) && !Engine.quit; frame++)
        {
            Engine.Step(1 / 60f, input);
        }
        return null;
    }

    /// <summary>
    /// Lists only active objects. A label appears only while its Text is enabled, with line breaks
    /// flattened to spaces, and a sprite's x is shown to two places.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Engine.scene + "\n");
        foreach (GameObject g in Engine.objects)
        {
            Text text = g.GetComponent<Text>();
            Slider slider = g.GetComponent<Slider>();
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            if (text && text.enabled)
                screen.AppendLine(g.name + ": " + text.text.Replace('\n', ' '));
            if (slider)
                screen.AppendLine(g.name + " bar: " + slider.value.ToString(CultureInfo.InvariantCulture));
            if (sprite && sprite.enabled)
                screen.AppendLine(g.name + " shows " + sprite.sprite.name + " at x " + g.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) + (sprite.flipX ? ", flipped" : ""));
        }
        if (Engine.playing)
            screen.AppendLine("playing " + Engine.playing.name);
        if (Engine.quit)
            screen.AppendLine("the game has quit");
        return screen.ToString();
    }
}
