namespace Shared.ImportExport;

/// <summary>
/// How one entity type is imported and exported.
/// </summary>
public interface IMappingConfiguration<T>
{
}
