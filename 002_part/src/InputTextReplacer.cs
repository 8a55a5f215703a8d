using System.Collections.Generic;
using System.Text.RegularExpressions;
using Luminosity.IO;
using UnityEngine;

/// <summary>
/// Turns input action names into the text that shows their buttons: a TextMesh Pro sprite tag
/// named after the control or key that player one's action is first bound to, such as
/// <sprite name="Space">. The sprite asset holds one icon per control name.
/// </summary>
public static class InputTextReplacer
{
    public static string GetInputImage(string actionName)
    {
        List<InputAction> actions = PlayerOneActions();
        InputAction action = actions != null ? actions.Find(a => a.Name == actionName) : null;
        if (action == null || action.Bindings.Count == 0)
        {
            // Nothing bound: the name itself reads better than a missing icon.
            return actionName;
        }
        InputBinding binding = action.Bindings[0];
        string control = string.IsNullOrEmpty(binding.Control) ? binding.Positive.ToString() : binding.Control;
        return "<sprite name=\"" + control + "\">";
    }

    public static string ReplaceInputs(string text)
    {
        List<InputAction> actions = PlayerOneActions();
        if (actions == null || actions.Count == 0)
        {
            return text;
        }
        // One pass over the text, longest names first, so a name inside a longer one or inside
        // an inserted tag is not replaced again.
        List<string> names = actions.ConvertAll(a => a.Name);
        names.Sort((a, b) => b.Length.CompareTo(a.Length));
        string pattern = string.Join("|", names.ConvertAll(Regex.Escape));
        return Regex.Replace(text, pattern, m => GetInputImage(m.Value));
    }

    // Player one reads the first control scheme of the scene's InputManager.
    static List<InputAction> PlayerOneActions()
    {
        InputManager manager = Object.FindObjectOfType<InputManager>();
        if (manager == null || manager.ControlSchemes.Count == 0)
        {
            return null;
        }
        return manager.ControlSchemes[0].Actions;
    }
}
