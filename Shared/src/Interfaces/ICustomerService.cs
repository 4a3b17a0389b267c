/*
 * Customer reads; its GetAllAsync takes neither includes nor an includeDeleted switch.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface ICustomerService
{
    Task<List<Customer>> GetAllAsync();
}
