/*
 * Tells the core whether the platform currently has an internet connection.
 */
namespace GarnoLio.Core.ServiceInterface
{
    public interface INetworkUtils
    {
        bool IsInternetConnectionAvailable();
    }
}
