/*
 * Report manager contract; it declares no members to implement.
 */
namespace Reporting.Interfaces;

public interface IReportManager
{
}
