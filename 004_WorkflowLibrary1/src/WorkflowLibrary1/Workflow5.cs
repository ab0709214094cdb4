/*
 * Receives any raw message on IGenericContract.ProcessMessage and handles it inside one receive
 * activity in three steps. InMessage logs the incoming _message. The Invoker then starts
 * BusinessWorkflow1, and ProcessMessage logs as that invocation begins. OutMessage builds a
 * WS-Transfer CreateResponse into _returnValue, which is bound to the operation's return value.
 * Nothing from BusinessWorkflow1 is read back into the reply.
 */
using System;
using System.IO;
using System.Xml;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;

namespace WorkflowLibrary1
{
    public partial class Workflow5 : SequentialWorkflowActivity
    {
        public Workflow5()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Bound by name to the "message" parameter and to "(ReturnValue)", so these must stay
        /// public fields with these names.
        /// </summary>
        public System.ServiceModel.Channels.Message _message = null;
        public System.ServiceModel.Channels.Message _returnValue = null;

        private void InMessage(object sender, EventArgs e)
        {
            Console.WriteLine("\n **** ProcessMessage - mediation IN ****");
            Console.WriteLine("\n" + _message);
        }

        private void ProcessMessage(object sender, EventArgs e)
        {
            
            Console.WriteLine("\n **** Invoking Business ****\n");
        }

        private void OutMessage(object sender, EventArgs e)
        {
            Console.WriteLine("\n **** ProcessMessage - mediation OUT ****");

            var headers = new List<AddressHeader>();
            // The reference parameter is a freshly built ResourceDescriptor, not anything taken
            // from the request.
            headers.Add(AddressHeader.CreateAddressHeader("ResourceDescriptor", "http://www.welvalix.net/schemas/sb/2005/06/servicebus", new WelvaLix.WSTransfer.ResourceDescriptor()));

            var headerCollection = new AddressHeaderCollection(headers);
            // The new endpoint reference reuses the To address of the incoming request.
            Uri epUri = OperationContext.Current.IncomingMessageHeaders.To;

            EndpointAddress ep = new EndpointAddress(epUri, null, headerCollection);

            MemoryStream m = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            // The endpoint reference is written as a lone element with no XML declaration, so
            // fragment conformance is needed.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            
            XmlWriter writer = XmlWriter.Create(m, settings);
            ep.WriteTo(AddressingVersion.WSAddressing10, writer, "ResourceCreated", "http://schemas.xmlsoap.org/ws/2004/09/transfer");
            writer.Flush();
            // Rewinds the stream so the reader starts at the written ResourceCreated element
            // rather than at its end.
            m.Position = 0;

            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(m, XmlDictionaryReaderQuotas.Max);
            // The ResourceCreated element read back from the stream becomes the body of the
            // CreateResponse message.
            this._returnValue = Message.CreateMessage(MessageVersion.Default, "http://schemas.xmlsoap.org/ws/2004/09/transfer/CreateResponse", reader);

            // Adds a ResourceTransfer header whose value is null, serialized with an object-typed
            // DataContractSerializer.
            MessageHeader h = MessageHeader.CreateHeader("ResourceTransfer", "http://schemas.xmlsoap.org/ws/2006/08/resourceTransfer", null, new System.Runtime.Serialization.DataContractSerializer(typeof(object)));
            this._returnValue.Headers.Add(h);
        }
    }
}
