/*
 * Workflow service that receives an untyped Operation1 and then runs a Notify mediator, whose XSL
 * processor feeds a send of IBroadcast.ProcessMessage.
 */
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using MediatorActivityLibrary;
using WelvaLix.ESB;

namespace WorkflowLibrary1
{
    public sealed partial class Workflow3 : SequentialWorkflowActivity
    {
        public Workflow3()
        {
            InitializeComponent();
        }
    }
}
