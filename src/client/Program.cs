/*
 * Runs the Home form as the main window on an STA thread, which WebBrowser controls need.
 */
namespace client
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new Home());
        }
    }
}
