using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// The platform's purchase of the Pro upgrade.
    /// </summary>
    public interface ILicensing
    {
        /// <summary>
        /// Shows the dialog offering the upgrade; message is shown above the offer when not empty.
        /// </summary>
        Task ShowUpgradeDialog(object sender, string message);
    }
}
