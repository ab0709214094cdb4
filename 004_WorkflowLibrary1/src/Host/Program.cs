/*
 * Opens one WorkflowServiceHost for each listed workflow type and keeps them open until Enter is
 * pressed. Each host gets a ServiceConfigDataService extension naming its WSDL and XSLT files,
 * resolved against the executable's folder, and the extension is attached before the host opens.
 * Code running inside a service call, such as the Mediator activity, reaches these files through
 * OperationContext.Current.Host.Extensions. Main opens every host, prints each endpoint's address
 * and contract, waits for Enter, then closes the hosts in the order they were opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using WelvaLix.ESB;
using WorkflowLibrary1;

namespace WorkflowHost
{
    /// <summary>
    /// The example host: opens a WorkflowServiceHost for each workflow service of WorkflowLibrary1, each
    /// carrying the workflow's data files, as a service-bus host does.
    /// </summary>
    public static class Program
    {
        public static List<ServiceHostBase> Open()
        {
            List<ServiceHostBase> hosts = new List<ServiceHostBase>();
            hosts.Add(Open(typeof(Workflow1), null, null));
            hosts.Add(Open(typeof(Workflow3), null, "Workflow3.xslt"));
            hosts.Add(Open(typeof(Workflow5), null, null));
            hosts.Add(Open(typeof(Workflow6), "Workflow6.wsdl", "Workflow6.xslt"));
            hosts.Add(Open(typeof(Workflow7), null, null));
            hosts.Add(Open(typeof(WS_ResourceTransfer), null, null));
            return hosts;
        }

        static ServiceHostBase Open(Type workflowType, string wsdl, string xslt)
        {
            WorkflowServiceHost host = new WorkflowServiceHost(workflowType);
            // The extension has to be in place before host.Open(). A null file name stays null
            // here, and Mediator treats a null or empty Xslt as meaning no mediators to load.
            host.Extensions.Add(new ServiceConfigDataService(new ServiceConfigData() { Wsdl = DataFile(wsdl), Xslt = DataFile(xslt) }));
            host.Open();
            return host;
        }

        static string DataFile(string name)
        {
            // Only names the file and does not check that it exists. For example, "Workflow3.xslt"
            // becomes BaseDirectory joined with "Workflow3.xslt"; null returns null.
            return name == null ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        static void Main(string[] args)
        {
            List<ServiceHostBase> hosts = Open();
            foreach (ServiceHostBase host in hosts)
            {
                foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                {
                    // Prints one line per endpoint, so a host with several endpoints prints its
                    // service name several times.
                    Console.WriteLine("{0}: {1} ({2})", host.Description.Name, endpoint.Address, endpoint.Contract.Name);
                }
            }
            Console.WriteLine("Press Enter to stop ...");
            Console.ReadLine();
            foreach (ServiceHostBase host in hosts) host.Close();
        }
    }
}
