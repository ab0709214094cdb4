/*
 * Declares the WS-Transfer contracts: Create on one interface, and Get, Put and Delete on the
 * other, each with request and reply actions under Transfer.Namespace. Every operation uses
 * TransferMessageFormatAttribute instead of WCF's default formatter. When the dispatch runtime is
 * built, ApplyDispatchBehavior records the operation's request type and installs the attribute as
 * that operation's formatter. From then on, incoming messages become typed requests through the
 * request classes' factory methods, and replies are written by the response's own CreateMessage.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WelvaLix.WSTransfer
{
    [ServiceContract(Namespace = Transfer.Namespace)]
    public interface IWSTransfer
    {
        [OperationContract(Action = Transfer.Namespace + "/Create", ReplyAction = Transfer.Namespace + "/CreateResponse")]
        [TransferMessageFormat]
        CreateResponse Create(CreateRequest request);
    }

    [ServiceContract(Namespace = Transfer.Namespace)]
    public interface IWSTransferOperation
    {
        [OperationContract(Action = Transfer.Namespace + "/Get", ReplyAction = Transfer.Namespace + "/GetResponse")]
        [TransferMessageFormat]
        GetResponse Get(GetRequest request);

        [OperationContract(Action = Transfer.Namespace + "/Put", ReplyAction = Transfer.Namespace + "/PutResponse")]
        [TransferMessageFormat]
        PutResponse Put(PutRequest request);

        [OperationContract(Action = Transfer.Namespace + "/Delete", ReplyAction = Transfer.Namespace + "/DeleteResponse")]
        [TransferMessageFormat]
        DeleteResponse Delete(DeleteRequest request);
    }

    /// <summary>
    /// Reads a typed request the way Create/Put(Message) do and writes the typed answer as its
    /// CreateMessage() does.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TransferMessageFormatAttribute : Attribute, IOperationBehavior, IDispatchMessageFormatter
    {
        /// <summary>
        /// Set by ApplyDispatchBehavior. Each method carries its own attribute instance, so each
        /// formatter remembers the request type of its own operation.
        /// </summary>
        Type requestType;

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            // Reads the first parameter of the synchronous method, so each operation needs exactly
            // one request parameter, for example CreateRequest for Create.
            requestType = operationDescription.SyncMethod.GetParameters()[0].ParameterType;
            dispatchOperation.Formatter = this;
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            // Any request type other than the three named gets a new DeleteRequest, and the
            // message body is not read.
            if (requestType == typeof(CreateRequest)) parameters[0] = CreateRequest.Create(message);
            else if (requestType == typeof(GetRequest)) parameters[0] = GetRequest.Create(message);
            else if (requestType == typeof(PutRequest)) parameters[0] = PutRequest.Put(message);
            else parameters[0] = new DeleteRequest();
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            // The messageVersion argument is not used; the response writes MessageVersion.Default.
            // The result must derive from TransferResponse, or the cast throws.
            return ((TransferResponse)result).CreateMessage();
        }

        /// <summary>
        /// These members are empty because only the dispatch side is changed. Clients keep WCF's
        /// own formatting.
        /// </summary>
        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void Validate(OperationDescription operationDescription)
        {
        }
    }
}
