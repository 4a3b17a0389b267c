/*
 * Each IDocumentLineService request gets a new instance from the container.
 */
using Shared.Interfaces;

namespace Backoffice.Services;

public class DocumentLineService : IDocumentLineService
{
}
