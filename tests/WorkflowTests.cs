/*
 * Calls the sample workflow services on ports 9001 to 9007, through typed channels or raw
 * messages, and checks both the replies and the lines the services print. It shares the services
 * collection and fixture with TransferServiceTests. Contract1 is a client contract with a single
 * operation, used to call Workflow3.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using Contract;
using WelvaLix.ESB;
using Xunit;

namespace Enterprise.Tests
{
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface Contract1
    {
        [OperationContract]
        void Operation1();
    }

    [Collection("services")]
    public class WorkflowTests
    {
        /// <summary>
        /// The trailing slash lets an action be built by appending the operation name, as in
        /// Transfer + "Create".
        /// </summary>
        const string Transfer = "http://schemas.xmlsoap.org/ws/2004/09/transfer/";
        readonly ServicesFixture services;

        public WorkflowTests(ServicesFixture services)
        {
            this.services = services;
            services.Mark();
        }

        static Message Request(string action, string body)
        {
            // Every request here carries a body and no ResourceTransfer header.
            return Message.CreateMessage(MessageVersion.Default, action, XmlReader.Create(new StringReader(body)));
        }

        [Fact]
        public void Workflow1_Ping2_AnswersWithTimeAndValue()
        {
            string answer = Call.Channel<ITest>(9001, "Workflow1").Ping2(7);
            Assert.StartsWith("WorkflowReturnValue: ", answer);
            // The answer holds the workflow's return-value prefix, some text in between, and " -
            // 7" for the value sent.
            Assert.EndsWith(" - 7", answer);
            Assert.True(services.Printed(">>>> Workflow1: 7 <<<<"));
        }

        [Fact]
        public void Workflow6_Ping3_MediatesAndDispatchesToITest3()
        {
            Assert.Equal("111111111111111111111111111111", Call.Channel<ITest>(9006, "Workflow6").Ping3("a", "b"));
            Assert.True(services.Printed("input mediator 'im1': xpath=/*, xslt=Identity.xslt"));
            Assert.True(services.Printed("BeforeDispatcher 'Dispatcher_ITest3'"));
            Assert.True(services.Printed("ITest3.Ping3(\"Hello World\")"));
            Assert.True(services.Printed("output mediator 'om1': xpath=/*, xslt=Identity.xslt"));
        }

        [Fact]
        public void Workflow6_Ping2_RunsBusinessAndOutputMediatorOm3()
        {
            // The reply joins the value sent with the request's action.
            Assert.Equal("5 - http://tempuri.org/ITest/Ping2", Call.Channel<ITest>(9006, "Workflow6").Ping2(5));
            Assert.True(services.Printed("Business processing ... ["));
        }

        [Fact]
        public void Workflow6_Create_CallsPingAndAnswersResourceCreated()
        {
            MessageBuffer reply = Call.Send(9006, "Workflow6", Request(Transfer + "Create", "<Resource xmlns='urn:test'/>"));
            Assert.Equal(Transfer + "CreateResponse", reply.CreateMessage().Headers.Action);
            XmlElement body = Call.Body(reply.CreateMessage());
            Assert.Equal("ResourceCreated", body.LocalName);
            Assert.Equal("net.tcp://localhost:9006/Workflow6", body.InnerText.Trim());
            Assert.True(services.Printed("ITest.Ping(123450101)"));
        }

        [Fact]
        public void Workflow6_Get_AnswersTheWsdl()
        {
            MessageBuffer reply = Call.Send(9006, "Workflow6", Request(Transfer + "Get", "<Get xmlns='urn:test'/>"));
            Assert.Equal(Transfer + "GetResponse", reply.CreateMessage().Headers.Action);
            XmlElement body = Call.Body(reply.CreateMessage());
            Assert.Equal("definitions", body.LocalName);
            // Get answers with a WSDL definitions element named after the workflow.
            Assert.Equal("Workflow6", body.GetAttribute("name"));
            Assert.True(services.Printed("+++ Generating mex document +++"));
        }

        [Fact]
        public void Workflow6_OtherAction_IsAFault()
        {
            // An action Workflow6 doesn't handle comes back as a fault.
            Assert.ThrowsAny<FaultException>(() => Call.Send(9006, "Workflow6", Request("urn:test/Other", "<Other xmlns='urn:test'/>")));
        }

        [Fact]
        public void Workflow5_InvokesBusinessAndAnswersCreateResponse()
        {
            // Workflow5 answers CreateResponse whatever action is sent, here urn:test/Anything,
            // with the ResourceTransfer header and its own address.
            MessageBuffer reply = Call.Send(9005, "Workflow5", Request("urn:test/Anything", "<Anything xmlns='urn:test'/>"));
            Message message = reply.CreateMessage();
            Assert.Equal(Transfer + "CreateResponse", message.Headers.Action);
            Assert.True(message.Headers.FindHeader("ResourceTransfer", "http://schemas.xmlsoap.org/ws/2006/08/resourceTransfer") >= 0);
            Assert.Contains("net.tcp://localhost:9005/Workflow5", message.ToString());
            Assert.True(services.Printed("**** Invoking Business ****"));
            Assert.True(services.Printed("Business processing ... ["));
        }

        [Fact]
        public void Workflow3_NotifiesWorkflow7()
        {
            Call.Channel<Contract1>(9003, "Workflow3").Operation1();
            // Calling Workflow3 reaches Workflow7, whose subscription lines then appear in the
            // output.
            Assert.True(services.Printed("Subscribe_Initializing, id="));
            Assert.True(services.Printed("Subscribe_Receiver processing ... id="));
        }

        [Fact]
        public void Workflow7_ProcessesABroadcast()
        {
            // Workflow7 takes the broadcast message as it is, and the same subscription lines show
            // that it processed the message.
            Call.Channel<IBroadcast>(9007, "Workflow7").ProcessMessage(Request("urn:test/Notify", "<Notify xmlns='urn:test'/>"));
            Assert.True(services.Printed("Subscribe_Initializing, id="));
            Assert.True(services.Printed("Subscribe_Receiver processing ... id="));
        }
    }
}
