/*
 * Holds a bank row of DictionaryDbContext.Banks: names, NAPAS support, ATM BIN, SWIFT code and
 * contact details, plus who created and last modified it and when. Callers and the repository
 * address banks by Code, which a save can change, while Id is the primary key by EF Core's naming
 * convention.
 */
using System;

namespace GALREVAN.Dictionary.Entities
{
    /// <summary>
    /// A bank, looked up by its code; IsDeleted flags a soft-deleted row.
    /// </summary>
    public class Bank
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public string EnName { get; set; }

        public string CountryCode { get; set; }

        public bool NapasSupported { get; set; }

        public string AtmBin { get; set; }

        public string SwiftCode { get; set; }

        public string CharterCapital { get; set; }

        public string Headquarters { get; set; }

        public string Website { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string Description { get; set; }

        public bool IsDeleted { get; set; }

        public Guid CreatedByUserId { get; set; }

        public DateTime CreatedOnDate { get; set; }

        public Guid LastModifiedByUserId { get; set; }

        public DateTime LastModifiedOnDate { get; set; }
    }
}
