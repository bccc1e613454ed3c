/*
 * Shows the configuration window only when this process creates the named mutex. Any later
 * instance started while that mutex exists exits without showing anything.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SelneNix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool result;
            // result is true only when this call created the mutex and took ownership of it.
            Mutex mutex = new Mutex(true, "QPFRIndexConfigurationMutex", out result);

            if (result)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new MainForm());

                mutex.ReleaseMutex();
            }
        }
    }
}
