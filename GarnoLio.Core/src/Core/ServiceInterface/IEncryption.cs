using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// Encrypts values the app keeps in its settings.
    /// </summary>
    public interface IEncryption
    {
        Task<byte[]> EncryptMessage(string message);

        Task<string> DecryptMessage(byte[] bytes);

        byte[] CalculateSHA1Hash(byte[] buffer1, byte[] buffer2);
    }
}
