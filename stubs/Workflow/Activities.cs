// Stand-in for the Windows Workflow Foundation 3.5 engine (System.Workflow.Activities and
// System.Workflow.Runtime): the activities this project's workflows use, run synchronously in-process.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.Activities
{
    /// <summary>
    /// As in WF, Execute only schedules the enabled children and answers Executing; they run after it
    /// returns, then OnSequenceComplete. With no child to run, OnSequenceComplete runs at once.
    /// </summary>
    public class SequenceActivity : CompositeActivity
    {
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (Scheduled.Any()) return ActivityExecutionStatus.Executing;
            OnSequenceComplete(executionContext);
            return ActivityExecutionStatus.Closed;
        }

        protected virtual void OnSequenceComplete(ActivityExecutionContext executionContext)
        {
        }

        internal void RunChildren(ActivityExecutionContext executionContext)
        {
            foreach (Activity child in Scheduled) executionContext.ExecuteActivity(child);
            OnSequenceComplete(executionContext);
        }

        /// <summary>The enabled children; fault handlers are not part of the sequence.</summary>
        IEnumerable<Activity> Scheduled
        {
            get { return Activities.Where(a => a.Enabled && !(a is FaultHandlersActivity)); }
        }
    }

    public class SequentialWorkflowActivity : SequenceActivity
    {
    }

    public sealed class EventDrivenActivity : SequenceActivity
    {
    }

    public sealed class CodeActivity : Activity
    {
        public event EventHandler ExecuteCode;

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (ExecuteCode != null) ExecuteCode(this, EventArgs.Empty);
            return ActivityExecutionStatus.Closed;
        }
    }

    public sealed class IfElseBranchActivity : SequenceActivity
    {
        public RuleConditionReference Condition { get; set; }
    }

    /// <summary>Runs the first enabled branch whose condition is absent or true.</summary>
    public sealed class IfElseActivity : CompositeActivity
    {
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            IfElseBranchActivity branch = Activities.OfType<IfElseBranchActivity>()
                .FirstOrDefault(b => b.Enabled && (b.Condition == null || b.Condition.Evaluate(b)));
            if (branch != null) executionContext.ExecuteActivity(branch);
            return ActivityExecutionStatus.Closed;
        }
    }

    public sealed class PolicyActivity : Activity
    {
        public RuleSetReference RuleSetReference { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            RuleSetReference.Execute(this);
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>Runs the branch whose first activity is the receive of the incoming operation.</summary>
    public sealed class ListenActivity : CompositeActivity
    {
        /// <summary>
        /// WF's ListenActivity waits on every branch and runs the one whose first event arrives
        /// first. This stub picks a branch at once by matching its first activity's name to the
        /// current request, and throws when there is no request or no branch matches.
        /// </summary>
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            WorkflowRequest request = executionContext.Request;
            EventDrivenActivity branch = Activities.OfType<EventDrivenActivity>()
                .FirstOrDefault(e => request != null && e.Activities.Count > 0 && e.Activities[0].Name == request.ReceiveName);
            if (branch == null) throw new InvalidOperationException(string.Format("Listen '{0}': no branch receives the incoming operation", Name));
            executionContext.ExecuteActivity(branch);
            return ActivityExecutionStatus.Closed;
        }
    }

    public sealed class InvokeWorkflowActivity : Activity
    {
        public Type TargetWorkflow { get; set; }

        public event EventHandler Invoking;

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (Invoking != null) Invoking(this, EventArgs.Empty);
            // WF queues the new instance on the runtime's scheduler, passes its parameter
            // bindings, and does not wait for it. This stub passes no parameters and runs the
            // whole child workflow before Execute returns.
            executionContext.Runtime.CreateWorkflow(TargetWorkflow).Start();
            return ActivityExecutionStatus.Closed;
        }
    }

    public sealed class WorkflowServiceAttributes
    {
        public WorkflowServiceAttributes()
        {
            ValidateMustUnderstand = true;
            UseSynchronizationContext = true;
        }

        public string Name { get; set; }
        public string ConfigurationName { get; set; }
        public bool IncludeExceptionDetailInFaults { get; set; }
        public bool ValidateMustUnderstand { get; set; }
        public bool UseSynchronizationContext { get; set; }
    }

    public abstract class OperationInfoBase
    {
        public string Name { get; set; }

        internal abstract Type GetContractType();
    }

    public sealed class TypedOperationInfo : OperationInfoBase
    {
        public Type ContractType { get; set; }

        internal override Type GetContractType()
        {
            return ContractType;
        }
    }

    /// <summary>An operation known by its names only; its contract is built as a one-operation interface.</summary>
    public sealed class OperationInfo : OperationInfoBase
    {
        static readonly ConcurrentDictionary<string, Type> contracts = new ConcurrentDictionary<string, Type>();

        public string ContractName { get; set; }

        internal override Type GetContractType()
        {
            return contracts.GetOrAdd(ContractName + "/" + Name, key =>
            {
                AssemblyBuilder assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName(ContractName), AssemblyBuilderAccess.Run);
                TypeBuilder type = assembly.DefineDynamicModule(ContractName).DefineType(ContractName, TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
                type.SetCustomAttribute(new CustomAttributeBuilder(typeof(ServiceContractAttribute).GetConstructor(Type.EmptyTypes), new object[0]));
                // WF's OperationInfo also describes parameters, a return type and one-way use.
                // This stub always builds an operation with no parameters that returns void,
                // cached by contract and operation name.
                MethodBuilder method = type.DefineMethod(Name, MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, typeof(void), Type.EmptyTypes);
                method.SetCustomAttribute(new CustomAttributeBuilder(typeof(OperationContractAttribute).GetConstructor(Type.EmptyTypes), new object[0]));
                return type.CreateType();
            });
        }
    }

    public sealed class OperationValidationEventArgs : EventArgs
    {
    }

    public sealed class ChannelToken
    {
        public string Name { get; set; }
        public string EndpointName { get; set; }
        public string OwnerActivityName { get; set; }
    }

    public sealed class SendActivityEventArgs : EventArgs
    {
        internal SendActivityEventArgs(SendActivity sendActivity)
        {
            SendActivity = sendActivity;
        }

        public SendActivity SendActivity { get; private set; }
    }

    /// <summary>
    /// Answers the service call that started the instance: binds the operation's inputs to the parameter
    /// bindings of the same name, raises OperationValidation, runs its children and hands the
    /// "(ReturnValue)" binding back as the answer.
    /// </summary>
    public sealed class ReceiveActivity : SequenceActivity
    {
        public static readonly DependencyProperty WorkflowServiceAttributesProperty = DependencyProperty.Register("WorkflowServiceAttributes", typeof(WorkflowServiceAttributes), typeof(ReceiveActivity));

        public ReceiveActivity()
        {
            ParameterBindings = new WorkflowParameterBindingCollection(this);
        }

        public bool CanCreateInstance { get; set; }
        public OperationInfoBase ServiceOperationInfo { get; set; }
        public WorkflowParameterBindingCollection ParameterBindings { get; private set; }

        public event EventHandler<OperationValidationEventArgs> OperationValidation;

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            WorkflowRequest request = executionContext.Request;
            // A WF receive waits for its message to arrive. In this stub the request must already
            // be present and addressed to this receive, or it throws.
            if (request == null || request.ReceiveName != Name) throw new InvalidOperationException(string.Format("Receive '{0}': no message for it", Name));
            for (int i = 0; i < request.ParameterNames.Length; i++)
            {
                WorkflowParameterBinding binding = ParameterBindings.Find(request.ParameterNames[i]);
                if (binding != null) binding.Value = request.Inputs[i];
            }
            // WF's OperationValidationEventArgs carries the caller's ClaimSets and an IsValid flag
            // that can reject the call. Here the arguments are empty and the call always goes
            // ahead.
            if (OperationValidation != null) OperationValidation(this, new OperationValidationEventArgs());
            return base.Execute(executionContext);
        }

        protected override void OnSequenceComplete(ActivityExecutionContext executionContext)
        {
            WorkflowParameterBinding returnValue = ParameterBindings.Find("(ReturnValue)");
            executionContext.Request.ReturnValue = returnValue == null ? null : returnValue.Value;
            executionContext.Request.Received = true;
        }
    }

    /// <summary>
    /// Calls its operation through a channel for the client endpoint named by ChannelToken.EndpointName,
    /// with arguments taken from the parameter bindings of the same name.
    /// </summary>
    public sealed class SendActivity : Activity
    {
        public SendActivity()
        {
            ParameterBindings = new WorkflowParameterBindingCollection(this);
        }

        public ChannelToken ChannelToken { get; set; }
        public TypedOperationInfo ServiceOperationInfo { get; set; }
        public WorkflowParameterBindingCollection ParameterBindings { get; private set; }

        public event EventHandler<SendActivityEventArgs> BeforeSend;
        public event EventHandler<SendActivityEventArgs> AfterResponse;

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (BeforeSend != null) BeforeSend(this, new SendActivityEventArgs(this));
            Type contract = ServiceOperationInfo.ContractType;
            MethodInfo operation = contract.GetMethod(ServiceOperationInfo.Name);
            object[] arguments = operation.GetParameters().Select(p =>
            {
                WorkflowParameterBinding binding = ParameterBindings.Find(p.Name);
                return binding != null ? binding.Value : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
            }).ToArray();
            Type factoryType = typeof(ChannelFactory<>).MakeGenericType(contract);
            // Only EndpointName is read. WF reuses channels per ChannelToken name and owner
            // activity, while this stub creates and closes a new factory and channel on every
            // send.
            var factory = (ChannelFactory)Activator.CreateInstance(factoryType, ChannelToken.EndpointName);
            try
            {
                object channel = factoryType.GetMethod("CreateChannel", Type.EmptyTypes).Invoke(factory, null);
                object result = operation.Invoke(channel, arguments);
                ((ICommunicationObject)channel).Close();
                factory.Close();
                WorkflowParameterBinding returnValue = ParameterBindings.Find("(ReturnValue)");
                if (returnValue != null) returnValue.Value = result;
            }
            catch (TargetInvocationException e)
            {
                factory.Abort();
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            catch
            {
                factory.Abort();
                throw;
            }
            if (AfterResponse != null) AfterResponse(this, new SendActivityEventArgs(this));
            return ActivityExecutionStatus.Closed;
        }
    }
}

namespace System.Workflow.Runtime
{
    /// <summary>Creates workflow instances; each runs to completion on the thread that starts it.</summary>
    public class WorkflowRuntime
    {
        public WorkflowInstance CreateWorkflow(Type workflowType)
        {
            return new WorkflowInstance(this, (Activity)Activator.CreateInstance(workflowType));
        }
    }

    public sealed class WorkflowInstance
    {
        readonly WorkflowRuntime runtime;
        readonly Activity root;

        internal WorkflowInstance(WorkflowRuntime runtime, Activity root)
        {
            this.runtime = runtime;
            this.root = root;
            root.InstanceId = Guid.NewGuid();
        }

        public Activity GetWorkflowDefinition()
        {
            return root;
        }

        public void Start()
        {
            Run(null);
        }

        internal void Run(WorkflowRequest request)
        {
            foreach (Activity activity in root.Tree()) activity.InitializeProperties();
            new ActivityExecutionContext(runtime, request).ExecuteActivity(root);
        }
    }

    /// <summary>A service call handed to the receive named ReceiveName, and the answer it gives.</summary>
    internal sealed class WorkflowRequest
    {
        internal WorkflowRequest(string receiveName, string[] parameterNames, object[] inputs)
        {
            ReceiveName = receiveName;
            ParameterNames = parameterNames;
            Inputs = inputs;
        }

        internal string ReceiveName { get; private set; }
        internal string[] ParameterNames { get; private set; }
        internal object[] Inputs { get; private set; }
        internal object ReturnValue { get; set; }
        internal bool Received { get; set; }
    }
}
