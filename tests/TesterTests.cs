/*
 * Runs the Tester's repository service in-process against a temporary folder tree. It also starts
 * Tester.exe under mono to check its window title and its own endpoint. WithRepositoryService
 * hosts LocalRepositoryService with a new Form1, whose text box names the folder and whose list
 * box collects the service's lines. The test body then calls the service through an IBootstrap
 * channel. Window titles are read from the X server through xwininfo, so these tests need a
 * display, mono and xwininfo.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Tester;
using WelvaLix.ESB;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The Tester's repository service and window; needs a display.
    /// </summary>
    public class TesterTests
    {
        /// <summary>A repository folder holding HostA/Svc/Echo and entries whose names start with "[".</summary>
        static string Repository()
        {
            // A new Guid per call keeps runs apart. The last segment is Repository because the
            // window test starts Tester.exe in this folder's parent.
            string folder = Path.Combine(Path.GetTempPath(), "tester-" + Guid.NewGuid(), "Repository");
            string echo = Path.Combine(folder, "HostA", "Svc", "Echo");
            Directory.CreateDirectory(echo);
            // The bracketed folders and the bracketed rules file are expected to be skipped: the
            // test wants Echo's Rules empty and seven services in all.
            Directory.CreateDirectory(Path.Combine(folder, "HostA", "[Old]", "Gone"));
            Directory.CreateDirectory(Path.Combine(folder, "HostA", "Svc", "[Draft]"));
            // The vs.baseAddresses value is what the service should report as Echo's BaseAddresses
            // and show in the list box.
            File.WriteAllText(Path.Combine(echo, "Echo.config"), "<configuration><appSettings><add key='vs.baseAddresses' value='net.tcp://localhost:9300/Echo' /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(echo, "Echo.xoml"), "<x/>");
            File.WriteAllText(Path.Combine(echo, "Echo.wsdl"), "<x/>");
            File.WriteAllText(Path.Combine(echo, "[Echo].rules"), "<x/>");
            return folder;
        }

        static IBootstrap Bootstrap(int port)
        {
            // Security is off, matching the hosts' NetTcpBinding(SecurityMode.None). Each call
            // builds a new factory and channel.
            return new ChannelFactory<IBootstrap>(new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/Repository").CreateChannel();
        }

        /// <summary>Hosts LocalRepositoryService with the window as its extension, as Program does.</summary>
        static void WithRepositoryService(string folder, Action<IBootstrap, ListBox> test)
        {
            Form1 form = new Form1();
            // The folder goes into the window's text box before the host opens. The missing-folder
            // test shows the service takes its folder from there.
            form.Controls.Find("textBoxRepository", true)[0].Text = folder;
            ServiceHost host = new ServiceHost(typeof(LocalRepositoryService));
            // Adding the form as a host extension is how the service reaches the window's text box
            // and list box.
            host.Extensions.Add(form);
            // Port 9210 keeps this in-process host apart from port 9200, which Tester.exe opens in
            // the window tests.
            host.AddServiceEndpoint(typeof(IBootstrap), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:9210/Repository");
            host.Open();
            try
            {
                test(Bootstrap(9210), (ListBox)form.Controls.Find("listBoxMetadata", true)[0]);
            }
            finally
            {
                host.Abort();
                form.Dispose();
            }
        }

        [Fact]
        public void GetMetadata_ReadsTheFolderMergesLRAndFilters()
        {
            WithRepositoryService(Repository(), (bootstrap, list) =>
            {
                HostMetadata all = bootstrap.GetMetadata("HostA", "App", "M1", "*");
                Assert.Equal("App", all.ApplicationName);
                ServiceMetadata echo = all.List.Single(s => s.Name == "Echo");
                Assert.Equal("Svc", echo.AppDomainHostName);
                Assert.EndsWith("Echo.config", echo.Config);
                Assert.EndsWith("Echo.xoml", echo.Xoml);
                Assert.EndsWith("Echo.wsdl", echo.Wsdl);
                Assert.Equal(string.Empty, echo.Rules);
                Assert.Equal("net.tcp://localhost:9300/Echo", echo.BaseAddresses);
                Assert.Contains(all.List, s => s.Name == "WorkflowLibrary1.Workflow6" && s.BaseAddresses == "net.tcp://localhost:9006/Workflow6");
                // Seven counts Echo plus entries that are not in the folder, such as
                // WorkflowLibrary1.Workflow6, which the service merges in.
                Assert.Equal(7, all.List.Count);
                Assert.Contains("WorkflowLibrary1", all.AssemblyNames);
                Assert.Contains(list.Items.Cast<string>(), item => item.Contains("Svc/Echo net.tcp://localhost:9300/Echo"));

                Assert.Equal("Echo", bootstrap.GetMetadata("HostA", "App", "M1", "Echo").List.Single().Name);
                // A null name returns every service of WebApplication_Test, all with empty base
                // addresses.
                Assert.All(bootstrap.GetMetadata("WebApplication_Test", "App", "M1", null).List, s => Assert.Equal(string.Empty, s.BaseAddresses));
            });
        }

        [Fact]
        public void GetMetadata_MissingFolder_ListsTheErrorAndAnswersNull()
        {
            WithRepositoryService("/no/such/folder", (bootstrap, list) =>
            {
                // A folder that doesn't exist yields a null reply and an "Error: " line naming the
                // folder, not a fault.
                Assert.Null(bootstrap.GetMetadata("HostA", "App", "M1", "*"));
                Assert.Contains(list.Items.Cast<string>(), item => item.StartsWith("Error: ") && item.Contains("/no/such/folder"));
            });
        }

        /// <summary>Starts Tester.exe in a folder, and waits up to ten seconds for a window of that title.</summary>
        static Process StartTester(string folder, string title)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tester.exe");
            Process tester = Process.Start(new ProcessStartInfo("mono", exe) { WorkingDirectory = folder, UseShellExecute = false });
            // Polls every 100 ms for at most 100 rounds, which is ten seconds. It returns even if
            // the title never appears, and the caller's assertion then fails.
            for (int i = 0; i < 100 && !WindowTitles().Contains(title); i++) Thread.Sleep(100);
            return tester;
        }

        static string[] WindowTitles()
        {
            Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
            string tree = xwininfo.StandardOutput.ReadToEnd();
            xwininfo.WaitForExit();
            // xwininfo prints each named window with its title in double quotes, so the second
            // piece after splitting on '"' is the title. A line like 0x1 "Tester": gives Tester.
            // Titles match whole, so "Tester" doesn't match the longer title.
            return tree.Split('\n').Where(l => l.Contains("\"")).Select(l => l.Split('"')[1]).ToArray();
        }

        [Fact]
        public void TesterProgram_OpensTheWindowWithTheRepositoryServiceOn9200()
        {
            using (Process tester = StartTester(Path.GetDirectoryName(Repository()), "Tester"))
            {
                try
                {
                    Assert.Contains("Tester", WindowTitles());
                    // The program itself listens on 9200, so the same Bootstrap client reaches it.
                    Assert.Equal("Svc", Bootstrap(9200).GetMetadata("HostA", "App", "M1", "Echo").List.Single().AppDomainHostName);
                }
                finally
                {
                    tester.Kill();
                }
            }
        }

        [Fact]
        public void TesterProgram_PortTaken_TitleTellsNoRepositoryFeatures()
        {
            // Holding 9200 on loopback keeps Tester.exe from opening its repository endpoint. Its
            // window should then carry the longer title.
            TcpListener taken = new TcpListener(IPAddress.Loopback, 9200);
            taken.Start();
            try
            {
                using (Process tester = StartTester(Path.GetTempPath(), "Tester No Repository Features"))
                {
                    Assert.Contains("Tester No Repository Features", WindowTitles());
                    tester.Kill();
                }
            }
            finally
            {
                taken.Stop();
            }
        }
    }
}
