namespace GALREVAN.Dictionary.Entities
{
    /// <summary>
    /// Named by the repository contracts only; no repository stores it yet.
    /// </summary>
    public class District
    {
    }
}
