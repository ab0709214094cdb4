/*
 * Sends raw WS-Transfer messages to the WS_ResourceTransfer workflow service on port 9008 and
 * checks actions, headers, bodies and the lines the services print. Each request is sent in the
 * plain form or in the resource-transfer form, which is marked by the ResourceTransfer header.
 * ChildStepsWorkflow is hosted on port 9220, and its child steps set the values the Create and Get
 * replies are built from. TransferMessageTests also uses Request to build its messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Xml;
using WelvaLix.WSTransfer;
using WelvaLix.WSTransferActivity;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// WS_ResourceTransfer on port 9008, called as a WS-Transfer client calls it.
    /// </summary>
    [Collection("services")]
    public class TransferServiceTests
    {
        const string RT = "http://schemas.xmlsoap.org/ws/2006/08/resourceTransfer";
        readonly ServicesFixture services;

        /// <summary>
        /// xUnit runs the tests of one collection one at a time and injects the collection's shared
        /// fixture here. WorkflowTests belongs to the same collection.
        /// </summary>
        public TransferServiceTests(ServicesFixture services)
        {
            this.services = services;
            services.Mark();
        }

        internal static Message Request(string operation, string body, bool resourceTransfer)
        {
            string action = Transfer.Namespace + "/" + operation;
            // A null body gives a message with an empty body. Otherwise, the string is read as the
            // body's XML.
            Message message = body == null ? Message.CreateMessage(MessageVersion.Default, action) : Message.CreateMessage(MessageVersion.Default, action, XmlReader.Create(new StringReader(body)));
            // The header's value is an empty string, because only its presence marks the
            // resource-transfer form.
            if (resourceTransfer) message.Headers.Add(MessageHeader.CreateHeader("ResourceTransfer", RT, string.Empty));
            return message;
        }

        static Message Send(Message request)
        {
            // The reply comes back as a buffer, so CreateMessage gives a message that can be read.
            return Call.Send(9008, "WS_ResourceTransfer", request).CreateMessage();
        }

        static bool HasTransferHeader(Message message)
        {
            // FindHeader returns -1 when the header is absent.
            return message.Headers.FindHeader("ResourceTransfer", RT) >= 0;
        }

        [Fact]
        public void Create_ValidatesCallsITest3AndAnswersCreateResponse()
        {
            Message reply = Send(Request("Create", "<Resource xmlns='urn:test'/>", false));
            Assert.Equal(Transfer.Namespace + "/CreateResponse", reply.Headers.Action);
            Assert.Contains("ResourceCreated", reply.ToString());
            Assert.True(services.Printed("Validation"));
            // The service is expected to validate and then call ITest3.Ping2. The check matches
            // only the start of the printed call.
            Assert.True(services.Printed("ITest3.Ping2(12121212"));
        }

        [Fact]
        public void Get_AnswersFirstValuePlainAndResultSetInTransferForm()
        {
            Message plain = Send(Request("Get", null, false));
            Assert.Equal(Transfer.Namespace + "/GetResponse", plain.Headers.Action);
            // A plain Get answers with a single string body.
            Assert.Equal("123455555555555", plain.GetBody<string>());

            Message transfer = Send(Request("Get", "<Get xmlns='" + RT + "'><Expression Dialect='urn:dialect'>a</Expression></Get>", true));
            Assert.True(HasTransferHeader(transfer));
            XmlElement body = Call.Body(transfer);
            Assert.Equal("GetResult", body.LocalName);
            // A single expression still yields two Result elements inside GetResult.
            Assert.Equal(2, body.GetElementsByTagName("Result", RT).Count);
        }

        [Fact]
        public void CreateAndGet_ReplyCarriesWhatTheChildStepsLeft()
        {
            WorkflowServiceHost host = new WorkflowServiceHost(typeof(ChildStepsWorkflow));
            Binding binding = new NetTcpBinding(SecurityMode.None);
            // Both contracts share one address: Create arrives through IWSTransfer and Get through
            // IWSTransferOperation, each on its own branch of the workflow.
            host.AddServiceEndpoint(typeof(IWSTransfer).FullName, binding, "net.tcp://localhost:9220/ChildSteps");
            host.AddServiceEndpoint(typeof(IWSTransferOperation).FullName, binding, "net.tcp://localhost:9220/ChildSteps");
            host.Open();
            try
            {
                Message created = Call.Send(9220, "ChildSteps", Request("Create", "<Resource xmlns='urn:test'/>", false)).CreateMessage();
                // The address comes from the child CodeActivity, so the reply is built only after
                // the processor's child steps have run.
                Assert.Equal("net.tcp://localhost/set-by-a-child", Call.Body(created).InnerText);
                Assert.Equal("from a child", Call.Send(9220, "ChildSteps", Request("Get", null, false)).CreateMessage().GetBody<string>());
            }
            finally
            {
                host.Abort();
            }
        }

        [Fact]
        public void Get_MoreExpressionsThanTheLimitIsRefused()
        {
            string body = "<Get xmlns='" + RT + "'><Expression Dialect='urn:dialect'>a</Expression><Expression Dialect='urn:dialect'>b</Expression></Get>";
            // Two expressions are more than the service allows, so the call faults.
            Assert.ThrowsAny<FaultException>(() => Send(Request("Get", body, true)));
        }

        [Fact]
        public void Put_AnswersPutResponseEchoingTheTransferHeader()
        {
            Message plain = Send(Request("Put", "<Resource xmlns='urn:test'/>", false));
            Assert.Equal(Transfer.Namespace + "/PutResponse", plain.Headers.Action);
            // The reply repeats the ResourceTransfer header only when the request carried it.
            Assert.False(HasTransferHeader(plain));

            Message transfer = Send(Request("Put", "<Put xmlns='" + RT + "'><Fragment Mode='urn:replace' Dialect='urn:dialect'/></Put>", true));
            Assert.Equal(Transfer.Namespace + "/PutResponse", transfer.Headers.Action);
            Assert.True(HasTransferHeader(transfer));
        }

        [Fact]
        public void Delete_TakesTheResourceDescriptorHeaderAndAnswersDeleteResponse()
        {
            Message request = Request("Delete", null, false);
            // Delete is sent with a ResourceDescriptor header in the service-bus namespace naming
            // MyResource.
            request.Headers.Add(MessageHeader.CreateHeader("ResourceDescriptor", "http://www.servicebus.example/schemas/sb/2005/06/servicebus", new ResourceDescriptor() { Name = "MyResource" }));
            Assert.Equal(Transfer.Namespace + "/DeleteResponse", Send(request).Headers.Action);
        }
    }

    /// <summary>WS_ResourceTransfer's Create and Get, each with a child step that changes what the reply is built from.</summary>
    public class ChildStepsWorkflow : SequentialWorkflowActivity
    {
        /// <summary>
        /// Each processor is named so that the receive bindings can point at its properties. Its
        /// child step then sets ResourceUri or Results, and the reply carries that value.
        /// </summary>
        public ChildStepsWorkflow()
        {
            WSRT_Create create = new WSRT_Create() { Name = "CreateProcessor" };
            create.Activities.Add(Step(() => create.ResourceUri = "net.tcp://localhost/set-by-a-child"));
            WSRT_Get get = new WSRT_Get() { Name = "GetProcessor" };
            get.Activities.Add(Step(() => get.Results = new List<Result>() { new Result("from a child") }));
            // The ListenActivity runs whichever branch receives a message first. Because each
            // receive can create an instance, every Create or Get starts a new workflow.
            ListenActivity listen = new ListenActivity();
            listen.Activities.Add(Receive(typeof(IWSTransfer), "Create", create));
            listen.Activities.Add(Receive(typeof(IWSTransferOperation), "Get", get));
            Activities.Add(listen);
        }

        static CodeActivity Step(Action step)
        {
            CodeActivity code = new CodeActivity();
            code.ExecuteCode += (sender, e) => step();
            return code;
        }

        /// <summary>A branch whose receive binds the request and the answer to the processor's, as WS_ResourceTransfer does.</summary>
        static EventDrivenActivity Receive(Type contract, string operation, Activity processor)
        {
            ReceiveActivity receive = new ReceiveActivity() { Name = operation, CanCreateInstance = true, ServiceOperationInfo = new TypedOperationInfo() { ContractType = contract, Name = operation } };
            // The request parameter and the return value bind to processor properties named after
            // the operation. For example, Create maps to CreateRequest and CreateResponse, and Get
            // maps to GetRequest and GetResponse.
            receive.ParameterBindings.Add(Bind("request", processor.Name, operation + "Request"));
            receive.ParameterBindings.Add(Bind("(ReturnValue)", processor.Name, operation + "Response"));
            receive.Activities.Add(processor);
            EventDrivenActivity branch = new EventDrivenActivity();
            branch.Activities.Add(receive);
            return branch;
        }

        static WorkflowParameterBinding Bind(string parameter, string activity, string path)
        {
            WorkflowParameterBinding binding = new WorkflowParameterBinding() { ParameterName = parameter };
            // An ActivityBind resolves Path on the activity called Name, so the processor must sit
            // in this workflow under that name.
            binding.SetBinding(WorkflowParameterBinding.ValueProperty, new ActivityBind() { Name = activity, Path = path });
            return binding;
        }
    }
}
