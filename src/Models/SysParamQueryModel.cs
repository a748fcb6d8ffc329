/*
 * Paging request for parameters that carries a category key, nullable deleted and active flags,
 * and nullable parent, application and parent-application ids that may stay unset.
 */
using GALREVAN.Framework.Common;
using System;
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Models
{
    public class SysParamQueryModel : PaginationRequest
    {
        public string CategoryKey { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsActive { get; set; }

        public Guid? ParentApplicationId { get; set; }

        public Guid? ApplicationId { get; set; }

        public Guid? ParentId { get; set; }
    }
}
