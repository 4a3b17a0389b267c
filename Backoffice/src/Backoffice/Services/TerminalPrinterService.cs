/*
 * Declares TerminalPrinterService as an ITerminalPrinterService type with no members.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class TerminalPrinterService : ITerminalPrinterService
{
}
