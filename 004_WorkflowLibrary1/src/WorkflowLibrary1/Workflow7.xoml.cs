/*
 * Runs a subscriber workflow service. A ProcessMessage call on the broadcast contract may create
 * an instance and places the incoming message in the Subscribe mediator's MessageInput. That
 * fire-and-forget mediator raises Invoking to Subscribe_Initializing. It holds an XSL processor
 * and the BusinessLogic code activity, which only logs the instance id.
 */
namespace WorkflowLibrary1
{
    using System;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;

    #region Activity 1
    [WorkflowMarkupSourceAttribute("C:\\Projects\\Prototypes\\VirtualService\\Test\\WorkflowLibrary1\\Workflow7.xoml", "A0E9D5A3E03F2288D2D3A27C65EDD75A")]
    public class Workflow7 : global::System.Workflow.Activities.SequentialWorkflowActivity
    {
        private System.Workflow.Activities.CodeActivity BusinessLogic;
        /// <summary>
        /// Enabled is false, so the runtime skips it; its input and output are bound to Subscribe's
        /// properties.
        /// </summary>
        private MediatorActivityLibrary.XslProcessor xslProcessor1;
        private MediatorActivityLibrary.Mediator Subscribe;
        private System.Workflow.Activities.ReceiveActivity Receiver;

        #region Subscribe_Initializing

        private void Subscribe_Initializing(object sender, EventArgs e)
        {
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.WriteLine("Subscribe_Initializing, id={0}", WorkflowInstanceId);
            Console.ResetColor();
        }

        #endregion

        #region code

        private void code(object sender, EventArgs e)
        {
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.WriteLine("Subscribe_Receiver processing ... id={0}", WorkflowInstanceId);
            Console.ResetColor();
        }

        #endregion


        public Workflow7()
        {
            InitializeComponent();
        }


        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo1 = new System.Workflow.Activities.TypedOperationInfo();
            System.Workflow.Activities.WorkflowServiceAttributes workflowserviceattributes1 = new System.Workflow.Activities.WorkflowServiceAttributes();
            this.BusinessLogic = new System.Workflow.Activities.CodeActivity();
            this.xslProcessor1 = new MediatorActivityLibrary.XslProcessor();
            this.Subscribe = new MediatorActivityLibrary.Mediator();
            this.Receiver = new System.Workflow.Activities.ReceiveActivity();
            // 
            // BusinessLogic
            // 
            this.BusinessLogic.Name = "BusinessLogic";
            this.BusinessLogic.ExecuteCode += new System.EventHandler(this.code);
            // 
            // activitybind1
            // 
            activitybind1.Name = "Subscribe";
            activitybind1.Path = "MessageInput";
            // 
            // activitybind2
            // 
            activitybind2.Name = "Subscribe";
            activitybind2.Path = "MessageOutput";
            // 
            // xslProcessor1
            // 
            this.xslProcessor1.Enabled = false;
            this.xslProcessor1.MediatorIndex = 0;
            this.xslProcessor1.MediatorName = "skip";
            this.xslProcessor1.Mediators = null;
            this.xslProcessor1.Name = "xslProcessor1";
            workflowparameterbinding1.ParameterName = "qqqq";
            this.xslProcessor1.Parameters.Add(workflowparameterbinding1);
            this.xslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MessageInputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            this.xslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MessageOutputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            // 
            // Subscribe
            // 
            this.Subscribe.Activities.Add(this.xslProcessor1);
            this.Subscribe.Activities.Add(this.BusinessLogic);
            this.Subscribe.MediatorMode = WelvaLix.ESB.MediatorMode.FireAndForget;
            this.Subscribe.Mediators = null;
            this.Subscribe.MessageInput = null;
            this.Subscribe.MessageOutput = null;
            this.Subscribe.Name = "Subscribe";
            this.Subscribe.Invoking += new System.EventHandler(this.Subscribe_Initializing);
            // 
            // activitybind3
            // 
            activitybind3.Name = "Subscribe";
            activitybind3.Path = "MessageInput";
            // 
            // workflowparameterbinding2
            // 
            workflowparameterbinding2.ParameterName = "message";
            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            // 
            // typedoperationinfo1
            // 
            typedoperationinfo1.ContractType = typeof(WelvaLix.ESB.IBroadcast);
            typedoperationinfo1.Name = "ProcessMessage";
            // 
            // Receiver
            // 
            this.Receiver.Activities.Add(this.Subscribe);
            this.Receiver.CanCreateInstance = true;
            this.Receiver.Name = "Receiver";
            this.Receiver.ParameterBindings.Add(workflowparameterbinding2);
            this.Receiver.ServiceOperationInfo = typedoperationinfo1;
            // 
            // workflowserviceattributes1
            // 
            workflowserviceattributes1.ConfigurationName = "WorkflowLibrary1.Workflow7";
            workflowserviceattributes1.IncludeExceptionDetailInFaults = true;
            workflowserviceattributes1.Name = "Workflow7";
            workflowserviceattributes1.ValidateMustUnderstand = false;
            // 
            // Workflow7
            // 
            this.Activities.Add(this.Receiver);
            this.Name = "Workflow7";
            this.SetValue(System.Workflow.Activities.ReceiveActivity.WorkflowServiceAttributesProperty, workflowserviceattributes1);
            this.CanModifyActivities = false;

        }
    }
    #endregion
}
