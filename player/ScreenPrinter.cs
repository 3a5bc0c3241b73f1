// Stands in for the renderer: prints what the screen shows as plain lines.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Walks every root from Engine depth-first, skipping inactive subtrees, and turns the result into
/// text. The text has a time header, a line per camera, a line per text, button, image or animated
/// object with its last animator trigger, then summary lines for toggles on, golden balls, GUI
/// labels and playing sounds. Commands searches the same ActiveObjects list, so this order decides
/// which same-named object a click reaches.
/// </summary>
public static class ScreenPrinter
{
    /// <summary>
    /// Every object active in the hierarchy, in hierarchy order; UI siblings from the top of the
    /// screen down, as they are laid out.
    /// </summary>
    public static List<GameObject> ActiveObjects()
    {
        var objects = new List<GameObject>();
        foreach (var root in Engine.Roots)
        {
            AddActive(root.transform, objects);
        }
        return objects;
    }

    private static void AddActive(Transform transform, List<GameObject> objects)
    {
        if (!transform.gameObject.activeSelf)
        {
            // Returning here drops the whole subtree, so every listed object is active in the
            // hierarchy.
            return;
        }
        objects.Add(transform.gameObject);
        var children = Enumerable.Range(0, transform.childCount).Select(transform.GetChild);
        // Higher anchoredPosition.y comes first, so y 200 prints before 0, then -100. Non-UI
        // children count as 0. OrderByDescending is stable, so ties keep child order.
        foreach (var child in children.OrderByDescending((child) => child is RectTransform ? ((RectTransform)child).anchoredPosition.y : 0f))
        {
            AddActive(child, objects);
        }
    }

    public static string Print()
    {
        var screen = new StringBuilder();
        // Game time to two decimals, in invariant culture.
        screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- time {0:F2} s", Time.time));
        var objects = ActiveObjects();

        foreach (var gameObject in objects)
        {
            var camera = gameObject.GetComponent<Camera>();
            if (camera != null)
            {
                var manualCamera = gameObject.GetComponent<ManualCamera>() != null;
                // Only the manual camera adds its position and its field of view, to one decimal.
                screen.AppendLine("Camera: " + gameObject.name + (manualCamera ? string.Format(CultureInfo.InvariantCulture, " at {0}, field of view {1:F1}", gameObject.transform.position, camera.fieldOfView) : string.Empty));
            }
        }

        foreach (var gameObject in objects)
        {
            var element = Element(gameObject);
            if (element != null)
            {
                var animator = gameObject.GetComponent<Animator>();
                // The last trigger goes in parentheses after the element.
                screen.AppendLine(element + (animator != null && animator.LastTrigger != null ? " (" + animator.LastTrigger + ")" : string.Empty));
            }
        }

        var togglesOn = objects.Where((gameObject) => gameObject.GetComponent<Toggle>() != null && gameObject.GetComponent<Toggle>().isOn).Select((gameObject) => gameObject.name);
        AppendList(screen, "Toggles on", togglesOn);
        // Only objects with a Ball component are checked.
        var goldenBalls = objects.Where((gameObject) => gameObject.GetComponent<Ball>() != null && gameObject.GetComponent<MeshRenderer>().material.name.StartsWith("GoldenBall")).Select((gameObject) => gameObject.name);
        AppendList(screen, "Golden balls", goldenBalls);
        AppendList(screen, "Labels", GUI.Labels);
        var sounds = objects.Where((gameObject) => gameObject.GetComponent<AudioSource>() != null && gameObject.GetComponent<AudioSource>().isPlaying)
            .Select((gameObject) => string.Format(CultureInfo.InvariantCulture, "{0}/{1} {2:F2}", gameObject.transform.parent.name, gameObject.name, gameObject.GetComponent<AudioSource>().volume));
        AppendList(screen, "Playing", sounds);
        return screen.ToString();
    }

    private static string Element(GameObject gameObject)
    {
        var text = gameObject.GetComponent<Text>();
        var button = gameObject.GetComponent<Button>();
        var image = gameObject.GetComponent<Image>();
        // Text wins over Button, Button over Image, and a bare Animator prints just its name.
        if (text != null)
        {
            return gameObject.name + ": \"" + text.text + "\"";
        }
        if (button != null)
        {
            return "[" + gameObject.name + "]" + (button.interactable ? string.Empty : " (not interactable)");
        }
        if (image != null)
        {
            return gameObject.name + ": " + (image.sprite == null ? "(none)" : image.sprite.name);
        }
        if (gameObject.GetComponent<Animator>() != null)
        {
            return gameObject.name;
        }
        return null;
    }

    private static void AppendList(StringBuilder screen, string title, IEnumerable<string> items)
    {
        var list = string.Join(" ", items);
        // An empty list prints no line at all.
        if (list.Length > 0)
        {
            screen.AppendLine(title + ": " + list);
        }
    }
}
