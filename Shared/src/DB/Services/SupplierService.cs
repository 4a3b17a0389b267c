/*
 * Lists suppliers through the injected repository with optional includes only; unlike the other
 * lookup services, it has no soft-deleted flag to pass.
 */
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class SupplierService : ISupplierService
{
    private readonly ISupplierRepository _repository;

    public SupplierService(ISupplierRepository repository)
    {
        _repository = repository;
    }

    public Task<List<Supplier>> GetAllAsync(string[]? includes = null) => _repository.GetAllAsync(includes);
}
