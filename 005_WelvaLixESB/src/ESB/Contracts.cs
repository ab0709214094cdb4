using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WelvaLix.ESB
{
    /// <summary>
    /// Marks an operation whose call creates a new workflow instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CreateWorkflowAttribute : Attribute
    {
    }

    /// <summary>
    /// Broadcasts any message, whatever its action, one way.
    /// </summary>
    [ServiceContract]
    public interface IBroadcast
    {
        [OperationContract(IsOneWay = true, Action = "*")]
        void ProcessMessage(Message message);
    }

    /// <summary>
    /// Notify and FireAndForget mediate the incoming message (input mediators); Both mediates the reply
    /// (output mediators).
    /// </summary>
    public enum MediatorMode
    {
        Notify,
        FireAndForget,
        Both
    }

    /// <summary>
    /// The data files of a service: its WSDL and its mediators file.
    /// </summary>
    public class ServiceConfigData
    {
        public string Wsdl { get; set; }
        public string Xslt { get; set; }
    }

    /// <summary>
    /// The host extension that carries a service's ServiceConfigData to its activities.
    /// </summary>
    public class ServiceConfigDataService : IExtension<ServiceHostBase>
    {
        public ServiceConfigDataService(ServiceConfigData serviceConfigData)
        {
            ServiceConfigData = serviceConfigData;
        }

        public ServiceConfigData ServiceConfigData { get; private set; }

        public void Attach(ServiceHostBase owner)
        {
        }

        public void Detach(ServiceHostBase owner)
        {
        }
    }
}
