/*
 * Declares DocumentSynchronizer as an IDocumentSynchronizer with no members of its own.
 */
using Shared.Client.Interfaces;

namespace BarnEntry.Services;

public class DocumentSynchronizer : IDocumentSynchronizer
{
}
