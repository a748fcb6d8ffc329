/*
 * Paging request that adds a code, plus a nullable active flag and parent id that callers may
 * leave unset.
 */
using System;
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Models
{
    public class CustomsBranchQueryModel : Framework.Common.PaginationRequest
    {
        public string Code { get; set; }

        public bool? IsActive { get; set; }

        public Guid? ParentId { get; set; }
    }
}
