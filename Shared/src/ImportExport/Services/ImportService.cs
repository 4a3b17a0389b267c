/*
 * Import service class; it declares no members and holds no state.
 */
namespace Shared.ImportExport.Services;

public class ImportService
{
}
