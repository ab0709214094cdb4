using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceModel;

namespace Tester
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ServiceHost sh = null;
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Form1 f = new Form1();

                try
                {
                    sh = new ServiceHost(typeof(LocalRepositoryService));
                    // The form is attached before Open, so the service can reach the window through
                    // the host's extensions.
                    sh.Extensions.Add(f);
                    sh.Open();
                }
                catch (Exception e)
                {
                    // A failed host leaves the window usable, marked as lacking repository
                    // features.
                    f.Text += " No Repository Features";
                    Trace.WriteLine(e);
                }

                Application.Run(f);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }
            finally
            {
                // sh stays null when the constructor throws; a host that faulted on Open would
                // throw from Close, so it is aborted instead.
                if (sh != null)
                {
                    if (sh.State == CommunicationState.Faulted) sh.Abort();
                    else sh.Close();
                }
            }
        }
    }
}
