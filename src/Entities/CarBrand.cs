using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace GALREVAN.Dictionary.Entities
{
    public class CarBrand
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The model names, stored comma-separated so that text search can match them.
        /// </summary>
        public string Models { get; set; }

        /// <summary>
        /// Models as a list; null when the column is null.
        /// </summary>
        [NotMapped]
        public List<string> ModelLists
        {
            get => Models?.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            set => Models = value == null ? null : string.Join(",", value);
        }

        public int? Order { get; set; }
    }
}
