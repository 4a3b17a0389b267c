/*
 * The container shares one instance of it for IEmployeeService.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class EmployeeService : IEmployeeService
{
}
