// Stands in for the device's touch screen and for time passing: the typed commands of the start.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    private const int GestureFrames = 5;
    private const int SettleFrames = 30;

    /// <summary>
    /// Runs one typed line; returns null when it ran, else the one line that says why not.
    /// </summary>
    public static string Execute(string line)
    {
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length > 0 ? words[0] : string.Empty;
        float a = 0, b = 0;
        var hasNumbers = words.Length == 3 && TryParse(words[1], out a) && TryParse(words[2], out b);

        if (command == "click" && words.Length == 2)
        {
            return Click(words[1]) ? null : "Nothing active to tap: " + words[1];
        }
        if (command == "scroll" && words.Length == 2 && TryParse(words[1], out a))
        {
            return Scroll(a) ? null : "No list shown to scroll.";
        }
        if (command == "swipe" && hasNumbers)
        {
            Swipe(a, b);
            return null;
        }
        if (command == "pinch" && hasNumbers)
        {
            Pinch(a, b);
            return null;
        }
        if (command == "wait" && words.Length == 1)
        {
            Engine.RunUntilIdle();
            return null;
        }
        if (command == "wait" && words.Length == 2 && TryParse(words[1], out a))
        {
            Engine.RunFor(a);
            return null;
        }
        return "Not a command: " + line;
    }

    /// <summary>
    /// Taps the active Button or Toggle with that name, then lets one frame pass.
    /// </summary>
    public static bool Click(string name)
    {
        foreach (var gameObject in ScreenPrinter.ActiveObjects())
        {
            if (gameObject.name != name)
            {
                continue;
            }

            var button = gameObject.GetComponent<Button>();
            var toggle = gameObject.GetComponent<Toggle>();
            if (button != null || toggle != null)
            {
                if (button != null)
                {
                    button.OnPointerClick();
                }
                else
                {
                    toggle.OnPointerClick();
                }
                Engine.RunFrame();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the shown list's position, 1 the top and 0 the bottom, then lets one frame pass.
    /// </summary>
    public static bool Scroll(float position)
    {
        foreach (var gameObject in ScreenPrinter.ActiveObjects())
        {
            var scrollRect = gameObject.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                scrollRect.verticalNormalizedPosition = position;
                Engine.RunFrame();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// One finger from the screen's centre, moved by dx, dy pixels over a few frames.
    /// </summary>
    public static void Swipe(float dx, float dy)
    {
        var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Gesture((step) => new[] { Finger(start.x + dx * step, start.y + dy * step) });
    }

    /// <summary>
    /// Two fingers 200 pixels apart about the screen's centre, spread apart by dd pixels while
    /// their centre moves by dy.
    /// </summary>
    public static void Pinch(float dd, float dy)
    {
        var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Gesture((step) =>
        {
            var halfDistance = (200f + dd * step) / 2f;
            var y = centre.y + dy * step;
            return new[] { Finger(centre.x - halfDistance, y), Finger(centre.x + halfDistance, y) };
        });
    }

    private static void Gesture(Func<float, Touch[]> touchesAt)
    {
        for (var frame = 0; frame < GestureFrames; frame++)
        {
            Input.touches = touchesAt((float)frame / (GestureFrames - 1));
            Engine.RunFrame();
        }
        Input.touches = new Touch[0];
        for (var frame = 0; frame < SettleFrames; frame++)
        {
            Engine.RunFrame();
        }
    }

    private static Touch Finger(float x, float y)
    {
        return new Touch { position = new Vector2(x, y), phase = TouchPhase.Moved };
    }

    private static bool TryParse(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
