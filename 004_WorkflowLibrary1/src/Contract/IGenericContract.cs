/*
 * Declares a WCF service contract with one untyped operation that takes and returns raw Message
 * objects, so a single endpoint can accept any SOAP request.
 */
using System;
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
    [ServiceContract]
    public interface IGenericContract
    {
        /// <summary>
        /// An Action and ReplyAction of "*" route every request not matched by another operation
        /// here, and let the reply carry any action; a caller's transaction may flow in but is not
        /// required.
        /// </summary>
        [OperationContract(Action = "*", ReplyAction = "*")]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        Message ProcessMessage(Message message);
    }
}
