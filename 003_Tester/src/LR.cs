using System.Collections.Generic;
using WelvaLix.ESB;

namespace Tester
{
    /// <summary>
    /// The built-in repository entries: the workflow services of WorkflowLibrary1 and the assemblies a
    /// host loads them from.
    /// </summary>
    static class LR
    {
        static readonly string[] services = { "Workflow1", "Workflow3", "Workflow5", "Workflow6", "Workflow7", "WS_ResourceTransfer" };
        static readonly int[] ports = { 9001, 9003, 9005, 9006, 9007, 9008 };

        /// <summary>
        /// The services as the example host serves them.
        /// </summary>
        public static HostMetadata GetMetadata
        {
            get { return Create(true); }
        }

        /// <summary>
        /// The services without base addresses, which a web server assigns.
        /// </summary>
        public static HostMetadata GetMetadata2
        {
            get { return Create(false); }
        }

        static HostMetadata Create(bool baseAddresses)
        {
            HostMetadata ret = new HostMetadata()
            {
                AssemblyNames = new List<string>() { "WorkflowLibrary1", "Contract", "WelvaLix.WSTransferActivity", "WelvaLix.ESB" },
            };
            for (int i = 0; i < services.Length; i++)
            {
                ret.List.Add(new ServiceMetadata()
                {
                    AppDomainHostName = "WorkflowLibrary1",
                    Name = "WorkflowLibrary1." + services[i],
                    BaseAddresses = baseAddresses ? string.Format("net.tcp://localhost:{0}/{1}", ports[i], services[i]) : string.Empty,
                });
            }
            return ret;
        }
    }
}
