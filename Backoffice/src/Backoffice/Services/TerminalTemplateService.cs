/*
 * Declares TerminalTemplateService as an ITerminalTemplateService type with no members.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class TerminalTemplateService : ITerminalTemplateService
{
}
