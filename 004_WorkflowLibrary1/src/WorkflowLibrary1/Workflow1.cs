/*
 * Workflow service that receives ITest.Ping2. Its code activity DoIt reads the bound argument and
 * writes the reply string, which the receive activity returns.
 */
using System;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using WelvaLix.ESB;

namespace WorkflowLibrary1
{
    public partial class Workflow1 : SequentialWorkflowActivity
    {
        public Workflow1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both fields are targets of ActivityBind paths given as strings, so renaming them or
        /// making them non-public breaks the bindings.
        /// </summary>
        public int receiveActivity1_value1 = 0;
        public string receiveActivity1__ReturnValue_1 = null;

        private void DoIt(object sender, EventArgs e)
        {
            Console.ForegroundColor = ConsoleColor.Cyan;
            Console.WriteLine("\n>>>> Workflow1: {0} <<<<\n", receiveActivity1_value1);
            Console.ResetColor();

            // For a value of 5, this gives "WorkflowReturnValue: <current local time> - 5".
            receiveActivity1__ReturnValue_1 = string.Format("WorkflowReturnValue: {0} - {1}", DateTime.Now, receiveActivity1_value1);
        }
    }
}
