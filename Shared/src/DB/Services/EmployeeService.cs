using Shared.Interfaces;

namespace Shared.DB.Services;

/// <summary>
/// Implements IEmployeeService with an empty class body and no members.
/// </summary>
public class EmployeeService : IEmployeeService
{
}
