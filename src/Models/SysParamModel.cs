/*
 * Parameter record tied to a category by id. It carries a key, value and note capped at 50, 100
 * and 1000 characters, an order, an optional parent id, and numeric range bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.Dictionary.Models
{
    public class SysParamModel
    {
        public Guid Id { get; set; }

        public Guid CategoryId { get; set; }

        [StringLength(50)]
        public string Key { get; set; }

        [StringLength(100)]
        public string Value { get; set; }

        [StringLength(1000)]
        public string Note { get; set; }

        /// <summary>
        /// This flag has no default, so a new instance starts inactive, unlike the category record.
        /// </summary>
        public bool IsActive { get; set; }

        public Guid ApplicationId { get; set; }

        public int Order { get; set; }

        public Guid? ParentId { get; set; }

        public string Keywords { get; set; }

        public string Color { get; set; }

        public bool IsDeleted { get; set; }

        public string CategoryKey { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// All four decimal bounds are nullable, so any of them may be absent.
        /// </summary>
        public decimal? ConditionFrom { get; set; }

        public decimal? ConditionTo { get; set; }

        public decimal? ValueFrom { get; set; }

        public decimal? ValueTo { get; set; }
    }
}
