using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class SupplierService(ISupplierRepository repository) : ISupplierService
{
    public Task<List<Supplier>> GetAllAsync(string[]? includes = null) => repository.GetAllAsync(includes);
}
