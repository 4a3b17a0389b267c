/*
 * A plain class that declares no members, fields or constructors.
 */
namespace Reporting.Wpf.Services;

public class DocumentPrintingService
{
}
