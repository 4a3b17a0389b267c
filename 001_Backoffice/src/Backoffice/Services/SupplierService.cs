using Shared.Interfaces;

namespace Backoffice.Services;

public class SupplierService : ISupplierService
{
}
