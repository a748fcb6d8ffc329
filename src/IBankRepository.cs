/*
 * Declares storage for banks looked up by code: a paged listing, a lookup that may return null, a
 * save keyed by a code passed separately from the entity, and a delete, with write operations
 * taking the acting user's id.
 */
using GALREVAN.Dictionary.Entities;
using System;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business;

public interface IBankRepository
{
    public const string Message_BankNotFound = "BankNotFound";
    public const string Message_BankExist = "BankExist";

    Task<Pagination<Entities.Bank>> GetAllAsync(BankQueryModel queryModel);
    Task<Entities.Bank?> GetAsync(string code);
    Task<Entities.Bank> SaveAsync(string code, Entities.Bank bank, Guid actorId);
    Task<Entities.Bank> DeleteAsync(string bankCode, Guid actorId);
}
