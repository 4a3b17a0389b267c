/*
 * Declares Customer storage with only the shared IRepository calls.
 */
using Shared.Data.Entities;

namespace Shared.DB.Interfaces;

public interface ICustomerRepository : IRepository<Customer>
{
}
