/*
 * Implements the member-less IInventoryRepository and touches no database.
 */
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class DBInventoryRepository : IInventoryRepository
{
}
