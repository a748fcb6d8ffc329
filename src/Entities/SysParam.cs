/*
 * Holds a parameter row of DictionaryDbContext.SysParams. CategoryId holds the Id of a
 * SysParamCategory, which the example takes from the saved category. ApplicationId keeps each
 * application's parameters apart, and the service takes that application id as its first argument.
 */
using System;

namespace GALREVAN.Dictionary.Entities
{
    /// <summary>
    /// A system parameter of one application, in one category.
    /// </summary>
    public class SysParam
    {
        public Guid Id { get; set; }

        public Guid ApplicationId { get; set; }

        public Guid CategoryId { get; set; }

        public Guid? ParentId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public string Note { get; set; }

        public string Color { get; set; }

        public string Keywords { get; set; }

        public bool IsActive { get; set; }

        public int Order { get; set; }

        public bool IsDeleted { get; set; }

        public decimal? ConditionFrom { get; set; }

        public decimal? ConditionTo { get; set; }

        public decimal? ValueFrom { get; set; }

        public decimal? ValueTo { get; set; }

        public Guid CreatedByUserId { get; set; }

        public DateTime CreatedOnDate { get; set; }

        public Guid LastModifiedByUserId { get; set; }

        public DateTime LastModifiedOnDate { get; set; }
    }
}
