/*
 * The container creates a new instance for every ICompanyService request.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class CompanyService : ICompanyService
{
}
