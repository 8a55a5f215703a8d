/// <summary>
/// Turns input action names into the text that shows their buttons.
/// </summary>
public static class InputTextReplacer
{
    public static string GetInputImage(string actionName)
    {
        throw new System.NotImplementedException();
    }

    public static string ReplaceInputs(string text)
    {
        throw new System.NotImplementedException();
    }
}
