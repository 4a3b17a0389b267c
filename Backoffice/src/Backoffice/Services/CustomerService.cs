/*
 * Loads customers through the shared API client's hub.
 */
using Shared.Client.Interfaces;
using Shared.Data.Entities;
using Shared.Interfaces;

namespace Backoffice.Services;

/// <summary>
/// Answers through the API server's hub.
/// </summary>
public class CustomerService : ICustomerService
{
    private readonly IApiClient _apiClient;

    public CustomerService(IApiClient apiClient)
    {
        _apiClient = apiClient;
    }

    /// <summary>
    /// Deleted customers are dropped on the client after the hub returns all of them; an empty hub
    /// result gives an empty list.
    /// </summary>
    public async Task<List<Customer>> GetAllAsync() =>
        (await _apiClient.Hub.Customer_GetAllAsync()).Where(c => !c.IsDeleted).ToList();
}
