using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface ISupplierService
{
    /// <summary>The suppliers that are not deleted, for the supplier search.</summary>
    Task<List<Supplier>> GetAllAsync(string[]? includes = null);
}
