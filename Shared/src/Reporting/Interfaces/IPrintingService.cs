namespace Reporting.Interfaces;

public interface IPrintingService
{
    /// <summary>The names of the printers installed on this machine.</summary>
    List<string> GetPrinters();
}
