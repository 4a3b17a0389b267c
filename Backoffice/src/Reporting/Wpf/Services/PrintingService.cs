/*
 * Returns the full names of local print queues and disposes the print server once the list is
 * built.
 */
using System.Printing;
using Reporting.Interfaces;

namespace Reporting.Wpf.Services;

public class PrintingService : IPrintingService
{
    public List<string> GetPrinters()
    {
        using var printServer = new LocalPrintServer();
        return printServer.GetPrintQueues().Select(q => q.FullName).ToList();
    }
}
