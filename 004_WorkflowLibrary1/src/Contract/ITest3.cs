/*
 * Declares a session-bound contract whose Ping2 also carries a context dictionary;
 * WS_ResourceTransfer's send activity calls this Ping2 with the value 12121212.
 */
using System.Collections.Generic;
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
using System.Xml;


namespace Contract
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface ITest3
    {
        /// <summary>
        /// The context maps XML qualified names to string values, and a caller may pass it along
        /// with the integer.
        /// </summary>
        [OperationContract]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        string Ping2(int value, IDictionary<XmlQualifiedName, string> context);

        [OperationContract]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        string Ping3(string text);
    }
}
