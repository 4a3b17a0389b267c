namespace Shared.ImportExport;

/// <summary>
/// Holds the import/export mapping configuration of each entity type.
/// </summary>
public class MappingProvider
{
    private readonly Dictionary<Type, object> _configurations = new();

    public void RegisterMappingConfiguration<T>(IMappingConfiguration<T> configuration)
    {
        _configurations[typeof(T)] = configuration;
    }
}
