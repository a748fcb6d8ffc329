/*
 * Holds shared message-key strings for not-found cases and invalid codes in the dictionary
 * business layer, while the bank, car brand and timezone interfaces each declare their own keys.
 */
namespace GALREVAN.Dictionary.Business;

public static class DictionaryConstants
{
    public const string Message_LanguageNotFound = "LanguageNotFound";
    public const string Message_LabelNotFound = "LabelNotFound";
    public const string Message_InvalidCode = "InvalidCode";
    public const string Message_GenderNotFound = "GenderNotFound";
    public const string Message_CountryNotFound = "CountryNotFound";
    public const string Message_WardNotFound = "WardNotFound";
    public const string Message_ProvinceNotFound = "ProvinceNotFound";
    public const string Message_DistrictNotFound = "DistrictNotFound";
}
