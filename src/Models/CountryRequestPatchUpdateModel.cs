namespace GALREVAN.Dictionary.Models
{
    /// <summary>
    /// Named by the country patch contract only; it carries no fields yet.
    /// </summary>
    public class CountryRequestPatchUpdateModel
    {
    }
}
