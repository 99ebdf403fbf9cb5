using System;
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
            WinRT.ComWrappersSupport.InitializeComWrappers();
            Application.Start(p => new App());
        }
    }
}
