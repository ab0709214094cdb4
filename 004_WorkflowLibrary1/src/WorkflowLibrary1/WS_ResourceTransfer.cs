/*
 * Builds a workflow service whose single Listen activity waits for the first of four WS-Transfer
 * requests: Create, Get, Put or Delete. Each branch is a receive activity that can start a new
 * instance. It hosts a processor activity whose request and response properties are bound to the
 * operation's "request" parameter and return value. Once one branch receives, the Listen cancels
 * the other three. Create's processor also contains a send of ITest3.Ping2, and each Create
 * request raises the validation handler.
 */
using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using WelvaLix.WSTransferActivity;
using WelvaLix.WSTransfer;
using Contract;
using System.Security.Permissions;
using System.Diagnostics;

namespace WorkflowLibrary1
{
    public sealed class WS_ResourceTransfer : SequentialWorkflowActivity
    {
        /// <summary>
        /// CanModifyActivities must be true while children are added and bindings set, and false
        /// again at the end.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.Get = new System.Workflow.Activities.ReceiveActivity();
            this.Create = new System.Workflow.Activities.ReceiveActivity();
            this.D = new System.Workflow.Activities.EventDrivenActivity();
            this.U = new System.Workflow.Activities.EventDrivenActivity();
            this.R = new System.Workflow.Activities.EventDrivenActivity();
            this.C = new System.Workflow.Activities.EventDrivenActivity();
            this.WS_Transfer = new System.Workflow.Activities.ListenActivity();
            this.Delete = new System.Workflow.Activities.ReceiveActivity();
            this.Put = new System.Workflow.Activities.ReceiveActivity();
            System.Workflow.Activities.ChannelToken channeltoken1 = new System.Workflow.Activities.ChannelToken();
            this.sendActivity1 = new System.Workflow.Activities.SendActivity();
            this.DeleteProcessor = new WelvaLix.WSTransferActivity.WSRT_Delete();
            this.PutProcessor = new WelvaLix.WSTransferActivity.WSRT_Put();
            this.GetProcessor = new WelvaLix.WSTransferActivity.WSRT_Get();
            this.CreateProcessor = new WelvaLix.WSTransferActivity.WSRT_Create();

            channeltoken1.EndpointName = "dada";
            channeltoken1.Name = "abcd";
            channeltoken1.OwnerActivityName = "C";
            this.sendActivity1.ChannelToken = channeltoken1;
            this.sendActivity1.Name = "sendActivity1";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding1.ParameterName = "value";
            workflowparameterbinding1.Value = 12121212;
            this.sendActivity1.ParameterBindings.Add(workflowparameterbinding1);
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo1 = new System.Workflow.Activities.TypedOperationInfo();
            typedoperationinfo1.ContractType = typeof(Contract.ITest3);
            typedoperationinfo1.Name = "Ping2";
            this.sendActivity1.ServiceOperationInfo = typedoperationinfo1;
            this.sendActivity1.AfterResponse += new System.EventHandler<System.Workflow.Activities.SendActivityEventArgs>(this.After);
            this.sendActivity1.BeforeSend += new System.EventHandler<System.Workflow.Activities.SendActivityEventArgs>(this.Before);
            // 
            // DeleteProcessor
            // 
            this.DeleteProcessor.DeleteRequest = null;
            this.DeleteProcessor.DeleteResponse = null;
            this.DeleteProcessor.Name = "DeleteProcessor";
            this.DeleteProcessor.ResourceDescriptor = null;
            // 
            // PutProcessor
            // 
            this.PutProcessor.FragmentsLimit = ((uint)(0u));
            this.PutProcessor.Name = "PutProcessor";
            this.PutProcessor.PutRequest = null;
            this.PutProcessor.PutResponse = null;
            this.PutProcessor.ResourceDescriptor = null;
            this.PutProcessor.SupportedDialects = null;
            this.PutProcessor.SupportedModes = null;
            // 
            // GetProcessor
            // 
            this.GetProcessor.ExpressionsLimit = ((uint)(1u));
            this.GetProcessor.GetRequest = null;
            this.GetProcessor.GetResponse = null;
            this.GetProcessor.Name = "GetProcessor";
            this.GetProcessor.ResourceDescriptor = null;
            this.GetProcessor.Results = null;
            this.GetProcessor.SupportedDialects = null;
            // 
            // CreateProcessor
            // 
            this.CreateProcessor.Activities.Add(this.sendActivity1);
            this.CreateProcessor.CreateRequest = null;
            this.CreateProcessor.CreateResponse = null;
            this.CreateProcessor.Name = "CreateProcessor";
            this.CreateProcessor.ResourceDescriptor = null;
            this.CreateProcessor.ResourceKey = null;
            this.CreateProcessor.ResourceName = "MyResource";
            this.CreateProcessor.ResourceTopic = "Fafa";
            this.CreateProcessor.ResourceUri = null;
            // 
            // Delete
            // 
            this.Delete.Activities.Add(this.DeleteProcessor);
            this.Delete.CanCreateInstance = true;
            this.Delete.Name = "Delete";
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind1.Name = "DeleteProcessor";
            activitybind1.Path = "DeleteResponse";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding2.ParameterName = "(ReturnValue)";
            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind2.Name = "DeleteProcessor";
            activitybind2.Path = "DeleteRequest";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding3 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding3.ParameterName = "request";
            workflowparameterbinding3.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            this.Delete.ParameterBindings.Add(workflowparameterbinding2);
            this.Delete.ParameterBindings.Add(workflowparameterbinding3);
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo2 = new System.Workflow.Activities.TypedOperationInfo();
            typedoperationinfo2.ContractType = typeof(WelvaLix.WSTransfer.IWSTransferOperation);
            typedoperationinfo2.Name = "Delete";
            this.Delete.ServiceOperationInfo = typedoperationinfo2;
            // 
            // Put
            // 
            this.Put.Activities.Add(this.PutProcessor);
            this.Put.CanCreateInstance = true;
            this.Put.Name = "Put";
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind3.Name = "PutProcessor";
            activitybind3.Path = "PutResponse";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding4 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding4.ParameterName = "(ReturnValue)";
            workflowparameterbinding4.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind4.Name = "PutProcessor";
            activitybind4.Path = "PutRequest";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding5 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding5.ParameterName = "request";
            workflowparameterbinding5.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));
            this.Put.ParameterBindings.Add(workflowparameterbinding4);
            this.Put.ParameterBindings.Add(workflowparameterbinding5);
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo3 = new System.Workflow.Activities.TypedOperationInfo();
            typedoperationinfo3.ContractType = typeof(WelvaLix.WSTransfer.IWSTransferOperation);
            typedoperationinfo3.Name = "Put";
            this.Put.ServiceOperationInfo = typedoperationinfo3;
            // 
            // Get
            // 
            this.Get.Activities.Add(this.GetProcessor);
            this.Get.CanCreateInstance = true;
            this.Get.Name = "Get";
            System.Workflow.ComponentModel.ActivityBind activitybind5 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind5.Name = "GetProcessor";
            activitybind5.Path = "GetResponse";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding6 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding6.ParameterName = "(ReturnValue)";
            workflowparameterbinding6.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind5)));
            System.Workflow.ComponentModel.ActivityBind activitybind6 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind6.Name = "GetProcessor";
            activitybind6.Path = "GetRequest";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding7 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding7.ParameterName = "request";
            workflowparameterbinding7.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind6)));
            this.Get.ParameterBindings.Add(workflowparameterbinding6);
            this.Get.ParameterBindings.Add(workflowparameterbinding7);
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo4 = new System.Workflow.Activities.TypedOperationInfo();
            typedoperationinfo4.ContractType = typeof(WelvaLix.WSTransfer.IWSTransferOperation);
            typedoperationinfo4.Name = "Get";
            this.Get.ServiceOperationInfo = typedoperationinfo4;
            // 
            // Create
            // 
            this.Create.Activities.Add(this.CreateProcessor);
            this.Create.CanCreateInstance = true;
            this.Create.Name = "Create";
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding8 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding8.ParameterName = "request";
            System.Workflow.ComponentModel.ActivityBind activitybind7 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind7.Name = "CreateProcessor";
            activitybind7.Path = "CreateRequest";
            workflowparameterbinding8.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind7)));
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding9 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            workflowparameterbinding9.ParameterName = "(ReturnValue)";
            System.Workflow.ComponentModel.ActivityBind activitybind8 = new System.Workflow.ComponentModel.ActivityBind();
            activitybind8.Name = "CreateProcessor";
            activitybind8.Path = "CreateResponse";
            workflowparameterbinding9.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind8)));
            this.Create.ParameterBindings.Add(workflowparameterbinding8);
            this.Create.ParameterBindings.Add(workflowparameterbinding9);
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo5 = new System.Workflow.Activities.TypedOperationInfo();
            typedoperationinfo5.ContractType = typeof(WelvaLix.WSTransfer.IWSTransfer);
            typedoperationinfo5.Name = "Create";
            this.Create.ServiceOperationInfo = typedoperationinfo5;
            this.Create.OperationValidation += new System.EventHandler<System.Workflow.Activities.OperationValidationEventArgs>(this.validation);
            // 
            // D
            // 
            this.D.Activities.Add(this.Delete);
            this.D.Name = "D";
            // 
            // U
            // 
            this.U.Activities.Add(this.Put);
            this.U.Name = "U";
            // 
            // R
            // 
            this.R.Activities.Add(this.Get);
            this.R.Name = "R";
            // 
            // C
            // 
            this.C.Activities.Add(this.Create);
            this.C.Name = "C";
            // 
            // WS_Transfer
            // 
            this.WS_Transfer.Activities.Add(this.C);
            this.WS_Transfer.Activities.Add(this.R);
            this.WS_Transfer.Activities.Add(this.U);
            this.WS_Transfer.Activities.Add(this.D);
            this.WS_Transfer.Name = "WS_Transfer";
            System.Workflow.Activities.WorkflowServiceAttributes workflowserviceattributes1 = new System.Workflow.Activities.WorkflowServiceAttributes();
            workflowserviceattributes1.ConfigurationName = "WorkflowLibrary1.WS_ResourceTransfer";
            workflowserviceattributes1.Name = "WS_ResourceTransfer";
            workflowserviceattributes1.UseSynchronizationContext = false;
            workflowserviceattributes1.ValidateMustUnderstand = false;
            // 
            // WS_ResourceTransfer
            // 
            this.Activities.Add(this.WS_Transfer);
            this.Name = "WS_ResourceTransfer";
            this.SetValue(System.Workflow.Activities.ReceiveActivity.WorkflowServiceAttributesProperty, workflowserviceattributes1);
            this.CanModifyActivities = false;
        }

        private WelvaLix.WSTransferActivity.WSRT_Create CreateProcessor;
        private System.Workflow.Activities.EventDrivenActivity C;
        private System.Workflow.Activities.ReceiveActivity Get;
        private System.Workflow.Activities.ReceiveActivity Create;
        private System.Workflow.Activities.EventDrivenActivity R;
        private System.Workflow.Activities.ReceiveActivity Delete;
        private System.Workflow.Activities.ReceiveActivity Put;
        private System.Workflow.Activities.EventDrivenActivity D;
        private System.Workflow.Activities.EventDrivenActivity U;
        private System.Workflow.Activities.SendActivity sendActivity1;
        private WelvaLix.WSTransferActivity.WSRT_Put PutProcessor;
        private WelvaLix.WSTransferActivity.WSRT_Get GetProcessor;
        private WelvaLix.WSTransferActivity.WSRT_Delete DeleteProcessor;
        private System.Workflow.Activities.ListenActivity WS_Transfer;

        /// <summary>
        /// Builds the whole activity tree.
        /// </summary>
        public WS_ResourceTransfer()
        {
            InitializeComponent();
        }

        private void Action(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on Create's OperationValidation event and only logs; it does not change e.
        /// </summary>
        private void validation(object sender, System.Workflow.Activities.OperationValidationEventArgs e)
        {
            Console.WriteLine("Validation");
        }

        private void After(object sender, SendActivityEventArgs e)
        {

        }

        private void Before(object sender, SendActivityEventArgs e)
        {

        }
    }
}
