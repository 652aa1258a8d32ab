using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    public interface IMessageBoxUtils
    {
        /// <summary>
        /// Shows message under caption with an OK button; context is the page that asks.
        /// </summary>
        Task ShowMessageBox(object context, string message, string caption);
    }
}
