/*
 * Builds WS-Transfer reply messages. Each concrete response passes its action name to
 * TransferResponse, which prefixes Transfer.Namespace, and overrides WriteBody to supply the body.
 * CreateMessage wraps the response in a buffered BodyWriter that calls WriteBody whenever the
 * message is written. For resource-transfer replies it also adds a ResourceTransfer header whose
 * value is null. The data contracts at the end are written by DataContractSerializer in the
 * namespaces their attributes give.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace WelvaLix.WSTransfer
{
    /// <summary>
    /// A WS-Transfer response: CreateMessage writes it with its action, and with the ResourceTransfer
    /// header when it answers a resource-transfer request.
    /// </summary>
    public abstract class TransferResponse
    {
        readonly string action;
        readonly bool isResourceTransfer;

        protected TransferResponse(string action, bool isResourceTransfer)
        {
            // For example, "GetResponse" becomes Transfer.Namespace + "/GetResponse", which is the
            // ReplyAction that IWSTransferOperation.Get declares.
            this.action = Transfer.Namespace + "/" + action;
            this.isResourceTransfer = isResourceTransfer;
        }

        public Message CreateMessage()
        {
            Message message = Message.CreateMessage(MessageVersion.Default, action, new Body(this));
            // The header's value is null, so the header has no content and signals only by being
            // present.
            if (isResourceTransfer) message.Headers.Add(MessageHeader.CreateHeader(Transfer.ResourceTransfer, Transfer.ResourceTransferNamespace, null, new DataContractSerializer(typeof(object))));
            return message;
        }

        /// <summary>
        /// The default writes nothing, giving an empty body. PutResponse and DeleteResponse keep
        /// this default.
        /// </summary>
        protected virtual void WriteBody(XmlDictionaryWriter writer)
        {
        }

        sealed class Body : BodyWriter
        {
            readonly TransferResponse response;

            /// <summary>
            /// base(true) marks the body as buffered, so the message may be written more than once
            /// and WriteBody runs each time.
            /// </summary>
            internal Body(TransferResponse response) : base(true)
            {
                this.response = response;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                response.WriteBody(writer);
            }
        }
    }

    public class CreateResponse : TransferResponse
    {
        readonly EndpointAddress resourceAddress;

        public CreateResponse(bool isResourceTransfer, EndpointAddress resourceAddress)
            : base("CreateResponse", isResourceTransfer)
        {
            this.resourceAddress = resourceAddress;
        }

        protected override void WriteBody(XmlDictionaryWriter writer)
        {
            // Writes the new resource's endpoint reference as a ResourceCreated element in the
            // transfer namespace, using WS-Addressing 1.0. This runs when the message is written,
            // not when the response is built.
            resourceAddress.WriteTo(AddressingVersion.WSAddressing10, writer, "ResourceCreated", Transfer.Namespace);
        }
    }

    public class GetResponse : TransferResponse
    {
        public GetResponse(bool isResourceTransfer)
            : base("GetResponse", isResourceTransfer)
        {
        }

        /// <summary>
        /// The body: an XmlElement as it is, anything else serialized.
        /// </summary>
        public object Resource { get; set; }

        protected override void WriteBody(XmlDictionaryWriter writer)
        {
            // A null Resource gives an empty body. Any other non-XmlElement value is serialized
            // with its runtime type, so that type must be one DataContractSerializer can write.
            if (Resource is XmlElement) ((XmlElement)Resource).WriteTo(writer);
            else if (Resource != null) new DataContractSerializer(Resource.GetType()).WriteObject(writer, Resource);
        }
    }

    public class PutResponse : TransferResponse
    {
        public PutResponse(bool isResourceTransfer)
            : base("PutResponse", isResourceTransfer)
        {
        }
    }

    public class DeleteResponse : TransferResponse
    {
        /// <summary>
        /// Delete replies never carry the ResourceTransfer header.
        /// </summary>
        public DeleteResponse()
            : base("DeleteResponse", false)
        {
        }
    }

    [DataContract(Namespace = Transfer.ResourceTransferNamespace)]
    public class Result
    {
        /// <summary>
        /// Value holds either a string or a Guid, the only types these constructors accept.
        /// </summary>
        public Result(string value)
        {
            Value = value;
        }

        public Result(Guid value)
        {
            Value = value;
        }

        [DataMember]
        public object Value { get; private set; }
    }

    [DataContract(Namespace = Transfer.ResourceTransferNamespace)]
    public class GetResult
    {
        /// <summary>
        /// The list is stored as given, not copied, and a null list stays null.
        /// </summary>
        public GetResult(List<Result> results)
        {
            Results = results;
        }

        [DataMember]
        public List<Result> Results { get; private set; }
    }

    /// <summary>
    /// Unlike Result and GetResult, this contract has a fixed name and its own service-bus
    /// namespace.
    /// </summary>
    [DataContract(Name = "ResourceDescriptor", Namespace = "http://www.servicebus.example/schemas/sb/2005/06/servicebus")]
    public class ResourceDescriptor
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Topic { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public DateTime Expires { get; set; }
    }
}
