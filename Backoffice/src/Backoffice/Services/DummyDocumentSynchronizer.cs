/*
 * Bound by the container as the single shared IDocumentSynchronizer instance.
 */
using Shared.Client.Interfaces;

namespace Backoffice.Services;

public class DummyDocumentSynchronizer : IDocumentSynchronizer
{
}
