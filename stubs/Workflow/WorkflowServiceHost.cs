// Stand-in for WorkflowServiceHost of the Windows Workflow Foundation 3.5 WCF integration
// (System.WorkflowServices): a ServiceHostBase over Mono's WCF that runs a new workflow instance per call.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.ServiceModel
{
    /// <summary>
    /// Its contracts come from the workflow's receives, its endpoints from the &lt;service&gt; element named
    /// by WorkflowServiceAttributes.ConfigurationName. A call to an operation runs a new instance to
    /// completion on the calling thread, which its receive answers.
    /// </summary>
    public class WorkflowServiceHost : ServiceHostBase
    {
        readonly Type workflowType;
        readonly WorkflowRuntime runtime = new WorkflowRuntime();

        /// <summary>The receive of each operation, keyed "contract name/operation name".</summary>
        readonly Dictionary<string, ReceiveActivity> receives = new Dictionary<string, ReceiveActivity>();

        public WorkflowServiceHost(Type workflowType, params Uri[] baseAddresses)
        {
            this.workflowType = workflowType;
            InitializeDescription(new UriSchemeKeyedCollection(baseAddresses));
        }

        protected override ServiceDescription CreateDescription(out IDictionary<string, ContractDescription> implementedContracts)
        {
            Activity root = (Activity)Activator.CreateInstance(workflowType);
            var attributes = (WorkflowServiceAttributes)root.GetValue(ReceiveActivity.WorkflowServiceAttributesProperty) ?? new WorkflowServiceAttributes();
            var description = new ServiceDescription
            {
                ServiceType = workflowType,
                Name = attributes.Name ?? workflowType.Name,
                ConfigurationName = attributes.ConfigurationName ?? workflowType.FullName,
            };
            implementedContracts = new Dictionary<string, ContractDescription>();
            foreach (ReceiveActivity receive in root.Tree().OfType<ReceiveActivity>())
            {
                ContractDescription contract = ContractDescription.GetContract(receive.ServiceOperationInfo.GetContractType());
                if (!implementedContracts.ContainsKey(contract.ConfigurationName)) implementedContracts.Add(contract.ConfigurationName, contract);
                receives[contract.Name + "/" + receive.ServiceOperationInfo.Name] = receive;
            }
            description.Behaviors.Add(new ServiceBehaviorAttribute
            {
                InstanceContextMode = InstanceContextMode.PerCall,
                IncludeExceptionDetailInFaults = attributes.IncludeExceptionDetailInFaults,
                ValidateMustUnderstand = attributes.ValidateMustUnderstand,
                UseSynchronizationContext = attributes.UseSynchronizationContext,
            });
            description.Behaviors.Add(new WorkflowDispatchBehavior(this));
            return description;
        }

        /// <summary>Endpoints that share an address share one binding, as Mono's listener requires.</summary>
        protected override void ApplyConfiguration()
        {
            base.ApplyConfiguration();
            foreach (ServiceEndpoint endpoint in Description.Endpoints)
            {
                // Every endpoint takes the binding of the first endpoint with its ListenUri, so
                // bindings configured for later endpoints on that address are dropped, whereas a
                // WCF host keeps each endpoint's binding as configured.
                endpoint.Binding = Description.Endpoints.First(e => e.ListenUri == endpoint.ListenUri).Binding;
            }
        }

        object Run(ReceiveActivity receive, string[] parameterNames, object[] inputs)
        {
            var request = new WorkflowRequest(receive.Name, parameterNames, inputs);
            // Every call creates a new instance and runs it to completion, whereas WF's host can
            // route a call that carries an instance context to a workflow that is already running.
            runtime.CreateWorkflow(workflowType).Run(request);
            if (!request.Received) throw new InvalidOperationException(string.Format("{0} completed without running receive '{1}'", workflowType.FullName, receive.Name));
            return request.ReturnValue;
        }

        /// <summary>Routes every operation of every endpoint to the workflow.</summary>
        sealed class WorkflowDispatchBehavior : IServiceBehavior
        {
            readonly WorkflowServiceHost host;

            internal WorkflowDispatchBehavior(WorkflowServiceHost host)
            {
                this.host = host;
            }

            public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
                foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
                {
                    foreach (EndpointDispatcher endpoint in channelDispatcher.Endpoints)
                    {
                        ServiceEndpoint serviceEndpoint = serviceDescription.Endpoints.First(e => e.Contract.Name == endpoint.ContractName && e.Contract.Namespace == endpoint.ContractNamespace);
                        foreach (DispatchOperation operation in endpoint.DispatchRuntime.Operations)
                        {
                            ReceiveActivity receive;
                            host.receives.TryGetValue(endpoint.ContractName + "/" + operation.Name, out receive);
                            OperationDescription description = serviceEndpoint.Contract.Operations.Find(operation.Name);
                            operation.Invoker = new ReceiveInvoker(host, receive, description.SyncMethod.GetParameters().Select(p => p.Name).ToArray());
                        }
                    }
                }
            }

            public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
            {
            }

            public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
            }
        }

        sealed class ReceiveInvoker : IOperationInvoker
        {
            readonly WorkflowServiceHost host;
            readonly ReceiveActivity receive;
            readonly string[] parameterNames;

            internal ReceiveInvoker(WorkflowServiceHost host, ReceiveActivity receive, string[] parameterNames)
            {
                this.host = host;
                this.receive = receive;
                this.parameterNames = parameterNames;
            }

            public bool IsSynchronous { get { return true; } }

            public object[] AllocateInputs()
            {
                return new object[parameterNames.Length];
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                outputs = new object[0];
                try
                {
                    if (receive == null) throw new InvalidOperationException(host.workflowType.FullName + ": no receive serves this operation");
                    return host.Run(receive, parameterNames, inputs);
                }
                catch (Exception e)
                {
                    // Mono's dispatcher turns only an invoker's TargetInvocationException into a fault.
                    throw new TargetInvocationException(e);
                }
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                throw new NotSupportedException();
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                throw new NotSupportedException();
            }
        }
    }
}
