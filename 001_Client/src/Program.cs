/*
 * Calls Ping3 once per loop pass through a new WCF channel built from the "test" endpoint
 * configuration, passing the pass index, and reports success or the error.
 */
using System;
using System.ServiceModel;
using Contract;

namespace Client {
    class Program {
        static void Main(string[] args) {
            for ( int i = 0; i < 100000; i++ ) {
                Console.WriteLine("Press any key to continue ...");
                ChannelFactory<ITest> factory = null;
                try {
                    // Each pass builds and closes its own factory.
                    factory = new ChannelFactory<ITest>("test");
                    var channel = factory.CreateChannel();
                    channel.Ping3("Loop", Convert.ToString(i));

                    factory.Close();
                    Console.WriteLine("Test: #{0}", i);
                }
                catch (Exception exc) {
                    // Factory stays null if its constructor threw; Abort is used because a faulted
                    // factory cannot close gracefully.
                    if (factory != null)
                        factory.Abort();

                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("\n" + (exc.InnerException == null ? exc.Message : exc.InnerException.Message));
                    Console.ResetColor();
                    // Delays the next attempt after a failure.
                    System.Threading.Thread.Sleep(500);
                }
            }
        }
    }
}
