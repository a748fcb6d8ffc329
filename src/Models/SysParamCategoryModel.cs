/*
 * Defines a parameter category record and a paging request for categories. The record caps the
 * lengths of Key, Value and Note through data-annotation attributes that validators check, and a
 * new instance starts active.
 */
using GALREVAN.Framework.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GALREVAN.Dictionary.Models
{
    public class SysParamCategoryModel
    {
        public Guid Id { get; set; }

        [StringLength(50)]
        public string Key { get; set; }

        [StringLength(100)]
        public string Value { get; set; }

        [StringLength(1000)]
        public string Note { get; set; }

        public bool IsActive { get; set; } = true;

        public Guid ApplicationId { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Nullable here, unlike on the parameter record, so it can stay unset.
        /// </summary>
        public bool? IsDeleted { get; set; }
    }

    public class SysParamCategoryQueryModel : PaginationRequest
    {
        public bool? IsDeleted { get; set; }
        public bool? IsActive { get; set; }
    }
}
