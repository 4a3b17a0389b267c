using Shared.Interfaces;

namespace Backoffice.Services;

public class CustomerService : ICustomerService
{
}
