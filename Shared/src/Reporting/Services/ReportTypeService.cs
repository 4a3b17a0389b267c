/*
 * Report type service class; it declares no members and holds no state.
 */
namespace Reporting.Services;

public class ReportTypeService
{
}
