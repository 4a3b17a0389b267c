namespace Shared.Interfaces;

public interface ICustomerService
{
}
