using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace WelvaLix.ESB
{
    /// <summary>
    /// Tells a service-bus host which services it should run.
    /// </summary>
    [ServiceContract]
    public interface IBootstrap
    {
        [OperationContract]
        HostMetadata GetMetadata(string hostName, string applicationName, string machineName, string optionServiceName);
    }

    [DataContract]
    public class HostMetadata
    {
        public HostMetadata()
        {
            List = new List<ServiceMetadata>();
        }

        [DataMember]
        public string HostName { get; set; }

        [DataMember]
        public string ApplicationName { get; set; }

        [DataMember]
        public string MachineName { get; set; }

        [DataMember]
        public List<ServiceMetadata> List { get; set; }

        /// <summary>
        /// The assemblies the host loads the services from.
        /// </summary>
        [DataMember]
        public List<string> AssemblyNames { get; set; }
    }

    /// <summary>
    /// One service of a host: its name and the paths of its files.
    /// </summary>
    [DataContract]
    public class ServiceMetadata
    {
        [DataMember]
        public string AppDomainHostName { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Config { get; set; }

        [DataMember]
        public string Xoml { get; set; }

        [DataMember]
        public string Rules { get; set; }

        [DataMember]
        public string Wsdl { get; set; }

        [DataMember]
        public string Xslt { get; set; }

        [DataMember]
        public string BaseAddresses { get; set; }
    }
}
