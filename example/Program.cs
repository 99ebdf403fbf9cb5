using System;
using System.Threading;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;

namespace Syncfusion.WinUI.Example
{
    /// <summary>
    /// Starts the example app.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts WinUI and the app.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Unpackaged, without the Windows App SDK build targets: find the installed 1.8 runtime first.
            Microsoft.Windows.ApplicationModel.DynamicDependency.Bootstrap.Initialize(0x00010008);
            WinRT.ComWrappersSupport.InitializeComWrappers();
            Application.Start(p =>
            {
                // The controls await: their continuations come back to the UI thread.
                SynchronizationContext.SetSynchronizationContext(new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
                new App();
            });
        }
    }
}
