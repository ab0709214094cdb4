/*
 * Defines a one-step workflow whose single code activity prints a processing notice with the
 * instance id to the console. InitializeComponent creates that activity, hooks BusinessProcessor
 * to its ExecuteCode event and adds it as the only child.
 */
namespace WorkflowLibrary1
{
    using System;
    using System.Diagnostics;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;

    #region Activity 1
    public sealed class BusinessWorkflow1 : SequentialWorkflowActivity
    {
        private System.Workflow.Activities.CodeActivity BusinessLayer;

        public BusinessWorkflow1()
        {
            InitializeComponent();
        }

        private void BusinessProcessor(object sender, EventArgs e)
        {
            Console.WriteLine("\nBusiness processing ... [{0}]\n", this.WorkflowInstanceId);
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.BusinessLayer = new System.Workflow.Activities.CodeActivity();
            // 
            // BusinessLayer
            // 
            this.BusinessLayer.Name = "BusinessLayer";
            this.BusinessLayer.ExecuteCode += new System.EventHandler(this.BusinessProcessor);
            // 
            // BusinessWorkflow1
            // 
            this.Activities.Add(this.BusinessLayer);
            this.Name = "BusinessWorkflow1";
            this.CanModifyActivities = false;

        }
    }
    #endregion
}
