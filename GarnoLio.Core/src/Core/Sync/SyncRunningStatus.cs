/*
 * Holds one sync message string; its setter goes through the inherited SetProperty helper instead
 * of assigning directly.
 */
using GarnoLio.Core.Common;

namespace GarnoLio.Core.Sync
{
    public class SyncRunningStatus : BindableBase
    {
        private string syncMessage;
        public string SyncMessage
        {
            get { return this.syncMessage; }
            set { this.SetProperty(ref this.syncMessage, value); }
        }
    }
}
