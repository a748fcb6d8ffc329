using GALREVAN.Dictionary.Entities;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.Dictionary.DB
{
    /// <summary>
    /// The dictionary database; its model is the schema, which a host creates with
    /// Database.EnsureCreated().
    /// </summary>
    public class DictionaryDbContext : DbContext
    {
        public DictionaryDbContext(DbContextOptions<DictionaryDbContext> options) : base(options)
        {
        }

        public DbSet<Bank> Banks { get; set; }

        public DbSet<CarBrand> CarBrands { get; set; }

        public DbSet<Country> Countries { get; set; }

        public DbSet<SysParam> SysParams { get; set; }

        public DbSet<SysParamCategory> SysParamCategories { get; set; }
    }
}
