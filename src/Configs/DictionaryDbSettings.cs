/*
 * Gives the Dictionary business layer its own settings type, inheriting DBSettings unchanged.
 */
using GALREVAN.Framework.Common.Configs;

namespace GALREVAN.Dictionary.Business.Configs
{
    public class DictionaryDbSettings : DBSettings
    {
    }
}
