using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace GALREVAN.Dictionary.Entities
{
    /// <summary>
    /// A country, keyed by its country code.
    /// </summary>
    public class Country
    {
        [Key]
        public string CountryCode { get; set; }

        public string ISOCode { get; set; }

        public string Name { get; set; }

        public string Capital { get; set; }

        public string PhoneCode { get; set; }

        /// <summary>
        /// Currency codes, stored comma-separated so that text search can match them.
        /// </summary>
        public string Currencies { get; set; }

        [NotMapped]
        public List<string> CurrencyCodes
        {
            get => Currencies?.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            set => Currencies = value == null ? null : string.Join(",", value);
        }

        public string Continent { get; set; }

        public string Region { get; set; }

        public string Timezone { get; set; }

        public string GovernmentType { get; set; }

        public string IndependenceYear { get; set; }

        public string Population { get; set; }

        /// <summary>
        /// Language codes, stored comma-separated so that text search can match them.
        /// </summary>
        public string Languages { get; set; }

        [NotMapped]
        public List<string> LanguageList
        {
            get => Languages?.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            set => Languages = value == null ? null : string.Join(",", value);
        }

        public int Order { get; set; }
    }
}
