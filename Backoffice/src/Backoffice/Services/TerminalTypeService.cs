/*
 * Declares TerminalTypeService as an ITerminalTypeService type with no members.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class TerminalTypeService : ITerminalTypeService
{
}
