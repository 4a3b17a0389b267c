/*
 * An IReportManager implementation that declares no members of its own.
 */
using Reporting.Interfaces;

namespace Reporting.Wpf.Managers;

public class ReportManager : IReportManager
{
}
