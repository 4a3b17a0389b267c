/*
 * Declares a client interface that has no members to implement.
 */
namespace Shared.Client.Interfaces;

public interface IDocumentSynchronizer
{
}
