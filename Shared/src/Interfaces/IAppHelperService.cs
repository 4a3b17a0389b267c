namespace Shared.Interfaces;

public interface IAppHelperService
{
    /// <summary>The folder that keeps the settings, the local database and the report files.</summary>
    string PermanentDataDirectory { get; }
}
