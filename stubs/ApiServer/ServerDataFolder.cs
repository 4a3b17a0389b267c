// Stand-in for the product's API server: its data folder is the folder of its database file.
using Shared.Interfaces;

namespace ApiServer;

public class ServerDataFolder : IAppHelperService
{
    public ServerDataFolder(string folder)
    {
        PermanentDataDirectory = folder;
    }

    public string PermanentDataDirectory { get; }
}
