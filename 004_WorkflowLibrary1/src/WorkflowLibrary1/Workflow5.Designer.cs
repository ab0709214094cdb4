using System;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace WorkflowLibrary1
{
    partial class Workflow5
    {
        #region Designer generated code

        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo1 = new System.Workflow.Activities.TypedOperationInfo();
            System.Workflow.Activities.WorkflowServiceAttributes workflowserviceattributes1 = new System.Workflow.Activities.WorkflowServiceAttributes();
            this.Transformer_OUT = new System.Workflow.Activities.CodeActivity();
            this.Invoker = new System.Workflow.Activities.InvokeWorkflowActivity();
            this.Transformer_IN = new System.Workflow.Activities.CodeActivity();
            this.receiveActivity1 = new System.Workflow.Activities.ReceiveActivity();
            // 
            // Transformer_OUT
            // 
            this.Transformer_OUT.Name = "Transformer_OUT";
            this.Transformer_OUT.ExecuteCode += new System.EventHandler(this.OutMessage);
            // 
            // Invoker
            // 
            this.Invoker.Name = "Invoker";
            this.Invoker.TargetWorkflow = typeof(WorkflowLibrary1.BusinessWorkflow1);
            this.Invoker.Invoking += new System.EventHandler(this.ProcessMessage);
            // 
            // Transformer_IN
            // 
            this.Transformer_IN.Name = "Transformer_IN";
            this.Transformer_IN.ExecuteCode += new System.EventHandler(this.InMessage);
            // 
            // receiveActivity1
            // 
            this.receiveActivity1.Activities.Add(this.Transformer_IN);
            this.receiveActivity1.Activities.Add(this.Invoker);
            this.receiveActivity1.Activities.Add(this.Transformer_OUT);
            this.receiveActivity1.CanCreateInstance = true;
            this.receiveActivity1.Name = "receiveActivity1";
            activitybind1.Name = "Workflow5";
            activitybind1.Path = "_returnValue";
            workflowparameterbinding1.ParameterName = "(ReturnValue)";
            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            activitybind2.Name = "Workflow5";
            activitybind2.Path = "_message";
            workflowparameterbinding2.ParameterName = "message";
            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            this.receiveActivity1.ParameterBindings.Add(workflowparameterbinding1);
            this.receiveActivity1.ParameterBindings.Add(workflowparameterbinding2);
            typedoperationinfo1.ContractType = typeof(Contract.IGenericContract);
            typedoperationinfo1.Name = "ProcessMessage";
            this.receiveActivity1.ServiceOperationInfo = typedoperationinfo1;
            workflowserviceattributes1.ConfigurationName = "WorkflowLibrary1.Workflow5";
            workflowserviceattributes1.Name = "Workflow5";
            workflowserviceattributes1.ValidateMustUnderstand = false;
            // 
            // Workflow5
            // 
            this.Activities.Add(this.receiveActivity1);
            this.Name = "Workflow5";
            this.SetValue(System.Workflow.Activities.ReceiveActivity.WorkflowServiceAttributesProperty, workflowserviceattributes1);
            this.CanModifyActivities = false;
        }

        #endregion

        private System.Workflow.Activities.CodeActivity Transformer_OUT;
        private System.Workflow.Activities.InvokeWorkflowActivity Invoker;
        private System.Workflow.Activities.CodeActivity Transformer_IN;
        private System.Workflow.Activities.ReceiveActivity receiveActivity1;
    }
}
