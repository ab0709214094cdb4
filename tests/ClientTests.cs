/*
 * Starts Client.exe under mono as a child process and checks the first lines it prints. Against
 * the running services, it prints numbered "Test" lines and the shared fixture reports that a
 * Ping3 reached a service. With its configured port changed, it prints the connection error
 * between its prompts and carries on.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    [Collection("services")]
    public class ClientTests
    {
        readonly ServicesFixture services;

        public ClientTests(ServicesFixture services)
        {
            this.services = services;
            // xUnit creates this class anew for every test, so Mark runs on the shared
            // ServicesFixture before each test.
            services.Mark();
        }

        static string Folder()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>Runs Client.exe from folder until it printed lines lines, and returns them.</summary>
        static string Run(string folder, int lines)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "Client.exe")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process client = Process.Start(start))
            {
                string output = string.Empty;
                // ReadLine blocks until the client prints a line and gives null once its output
                // has ended, which appends only "\n", so the result always holds the requested
                // number of lines.
                for (int i = 0; i < lines; i++) output += client.StandardOutput.ReadLine() + "\n";
                client.Kill();
                return output;
            }
        }

        [Fact]
        public void Client_PingsWorkflow6InALoop()
        {
            string output = Run(Folder(), 4);
            Assert.Contains("Test: #0\n", output);
            Assert.Contains("Test: #1\n", output);
            Assert.True(services.Printed("ITest3.Ping3(\"Hello World\")"));
        }

        [Fact]
        public void Client_WithNothingListening_PrintsTheErrorAndGoesOn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Folder(), "*.dll")) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.Copy(Path.Combine(Folder(), "Client.exe"), Path.Combine(folder, "Client.exe"));
            // Every 9006 in the copied config becomes 9199, so only this copy of the client is
            // pointed at a port that, per the test's name, nothing listens on.
            File.WriteAllText(Path.Combine(folder, "Client.exe.config"), File.ReadAllText(Path.Combine(Folder(), "Client.exe.config")).Replace("9006", "9199"));
            // Splitting four lines on '\n' gives five entries, the last of them empty, and the
            // second line is never checked.
            string[] lines = Run(folder, 4).Split('\n');
            Assert.Equal("Press any key to continue ...", lines[0]);
            Assert.Contains("refused", lines[2]);
            Assert.Equal("Press any key to continue ...", lines[3]);
        }
    }
}
