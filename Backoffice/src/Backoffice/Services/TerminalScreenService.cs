/*
 * Declares TerminalScreenService as an ITerminalScreenService type with no members.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class TerminalScreenService : ITerminalScreenService
{
}
