using GALREVAN.Framework.Common;
using System;
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Business.Models
{
    /// <summary>
    /// The nullable flags let the caller tell unset apart from false.
    /// </summary>
    public class SysParamQueryModel : PaginationRequest
    {
        public string CategoryKey { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsActive { get; set; }

        public Guid? ParentApplicationId { get; set; }
    }
}
