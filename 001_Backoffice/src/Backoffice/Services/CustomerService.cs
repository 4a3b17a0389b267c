using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class CustomerService(IApiClient apiClient) : ICustomerService
{
    public async Task<List<Customer>> GetAllAsync() =>
        (await apiClient.Hub.Customer_GetAllAsync()).Where(c => !c.IsDeleted).ToList();
}
