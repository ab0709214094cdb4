using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace WorkflowLibrary1
{
    partial class Workflow3
    {
        #region Designer generated code

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.Activities.ChannelToken channeltoken1 = new System.Workflow.Activities.ChannelToken();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo1 = new System.Workflow.Activities.TypedOperationInfo();
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.Activities.OperationInfo operationinfo1 = new System.Workflow.Activities.OperationInfo();
            System.Workflow.Activities.WorkflowServiceAttributes workflowserviceattributes1 = new System.Workflow.Activities.WorkflowServiceAttributes();
            this.sendActivity1 = new System.Workflow.Activities.SendActivity();
            this.xslProcessor1 = new MediatorActivityLibrary.XslProcessor();
            this.Notify = new MediatorActivityLibrary.Mediator();
            this.receiveActivity1 = new System.Workflow.Activities.ReceiveActivity();
            // 
            // sendActivity1
            // 
            channeltoken1.EndpointName = "fafa";
            channeltoken1.Name = "dispatcher";
            this.sendActivity1.ChannelToken = channeltoken1;
            this.sendActivity1.Name = "sendActivity1";
            activitybind3.Name = "Notify";
            activitybind3.Path = "MessageOutput";
            workflowparameterbinding1.ParameterName = "message";
            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            this.sendActivity1.ParameterBindings.Add(workflowparameterbinding1);
            typedoperationinfo1.ContractType = typeof(WelvaLix.ESB.IBroadcast);
            typedoperationinfo1.Name = "ProcessMessage";
            this.sendActivity1.ServiceOperationInfo = typedoperationinfo1;
            // 
            // xslProcessor1
            // 
            this.xslProcessor1.MediatorIndex = 0;
            this.xslProcessor1.MediatorName = null;
            this.xslProcessor1.Mediators = null;
            activitybind1.Name = "/Parent";
            activitybind1.Path = "MessageInput";
            activitybind2.Name = "/Parent";
            activitybind2.Path = "MessageOutput";
            this.xslProcessor1.Name = "xslProcessor1";
            this.xslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MessageInputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            this.xslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MessageOutputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            // 
            // Notify
            // 
            this.Notify.Activities.Add(this.xslProcessor1);
            this.Notify.Activities.Add(this.sendActivity1);
            this.Notify.MediatorMode = WelvaLix.ESB.MediatorMode.Notify;
            this.Notify.Mediators = null;
            this.Notify.MessageInput = null;
            this.Notify.MessageOutput = null;
            this.Notify.Name = "Notify";
            // 
            // receiveActivity1
            // 
            this.receiveActivity1.CanCreateInstance = true;
            this.receiveActivity1.Name = "receiveActivity1";
            operationinfo1.ContractName = "Contract1";
            operationinfo1.Name = "Operation1";
            this.receiveActivity1.ServiceOperationInfo = operationinfo1;
            workflowserviceattributes1.ConfigurationName = "WorkflowLibrary1.Workflow3";
            workflowserviceattributes1.Name = "Workflow3";
            // 
            // Workflow3
            // 
            this.Activities.Add(this.receiveActivity1);
            this.Activities.Add(this.Notify);
            this.Name = "Workflow3";
            this.SetValue(System.Workflow.Activities.ReceiveActivity.WorkflowServiceAttributesProperty, workflowserviceattributes1);
            this.CanModifyActivities = false;
        }

        #endregion

        private MediatorActivityLibrary.Mediator Notify;
        private MediatorActivityLibrary.XslProcessor xslProcessor1;
        private System.Workflow.Activities.SendActivity sendActivity1;
        private System.Workflow.Activities.ReceiveActivity receiveActivity1;
    }
}
