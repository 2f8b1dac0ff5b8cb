namespace Saturn9
{
    /// <summary>
    /// Base class of the game's characters.
    /// </summary>
    public class Actor
    {
    }
}
