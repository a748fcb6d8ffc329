// Stand-in for the maker's GALREVAN.Framework (not served by any registry): database settings bound
// from configuration.
namespace GALREVAN.Framework.Common.Configs
{
    public class DBSettings
    {
        public string ConnectionString { get; set; }
    }
}
