/*
 * Holds one system-parameter category as plain properties with no logic; DictionaryDbContext
 * exposes it through SysParamCategories, so each property maps to a column.
 */
using System;

namespace GALREVAN.Dictionary.Entities
{
    /// <summary>
    /// A category of system parameters of one application, found by its key.
    /// </summary>
    public class SysParamCategory
    {
        /// <summary>
        /// Entity Framework takes this as the primary key by its Id naming convention, since no
        /// [Key] attribute is given.
        /// </summary>
        public Guid Id { get; set; }

        public Guid ApplicationId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public string Note { get; set; }

        public bool IsActive { get; set; }

        public int Order { get; set; }

        public bool IsDeleted { get; set; }

        public Guid CreatedByUserId { get; set; }

        public DateTime CreatedOnDate { get; set; }

        public Guid LastModifiedByUserId { get; set; }

        public DateTime LastModifiedOnDate { get; set; }
    }
}
