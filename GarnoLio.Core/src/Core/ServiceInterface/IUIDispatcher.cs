using System;
using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IUIDispatcher
    {
        Task InvokeOnUI(Action action);
    }
}
