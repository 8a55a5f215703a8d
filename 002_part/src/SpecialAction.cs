/// <summary>
/// The special actions a character can have as its action 8.
/// </summary>
public enum SpecialAction
{
    Shadow_Teleport
}
