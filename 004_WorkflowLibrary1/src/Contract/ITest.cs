/*
 * Declares two session-bound WCF contracts with integer and string ping operations; Workflow1
 * receives ITest.Ping2, binding its value and string return value to its own fields.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net.Security;
using System.IdentityModel.Tokens;
using System.IdentityModel.Selectors;
using System.IdentityModel.Policy;
using System.ServiceModel.Security.Tokens;
using System.ServiceModel.Security;
using WelvaLix.ESB;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;


namespace Contract
{
    /// <summary>
    /// SessionMode.Required means the endpoint's binding must support sessions, or the service
    /// cannot open.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface ITest
    {
        /// <summary>
        /// IsInitiating is left at its default, which is true, so Ping can also open a session.
        /// </summary>
        [OperationContract]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        void Ping(int value);

        /// <summary>
        /// Ping2 and Ping3 are marked both initiating and CreateWorkflow, so either can be the
        /// first call in a session.
        /// </summary>
        [OperationContract(IsInitiating = true)]
        [CreateWorkflow]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        string Ping2(int value);

        [OperationContract(IsInitiating = true)]
        [CreateWorkflow]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        string Ping3(string text1, string text2);
    }

    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface ITest2
    {
        [OperationContract]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        void Ping(int value);

        /// <summary>
        /// Unlike ITest, ITest2 does not mark Ping2 with IsInitiating explicitly, though the WCF
        /// default still makes it initiating.
        /// </summary>
        [OperationContract]
        [CreateWorkflow]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        string Ping2(int value);
    }
}
