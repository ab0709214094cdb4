using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using WelvaLix.WSTransfer;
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

        public TransferServiceTests(ServicesFixture services)
        {
            this.services = services;
            services.Mark();
        }

        internal static Message Request(string operation, string body, bool resourceTransfer)
        {
            string action = Transfer.Namespace + "/" + operation;
            Message message = body == null ? Message.CreateMessage(MessageVersion.Default, action) : Message.CreateMessage(MessageVersion.Default, action, XmlReader.Create(new StringReader(body)));
            if (resourceTransfer) message.Headers.Add(MessageHeader.CreateHeader("ResourceTransfer", RT, string.Empty));
            return message;
        }

        static Message Send(Message request)
        {
            return Call.Send(9008, "WS_ResourceTransfer", request).CreateMessage();
        }

        static bool HasTransferHeader(Message message)
        {
            return message.Headers.FindHeader("ResourceTransfer", RT) >= 0;
        }

        [Fact]
        public void Create_ValidatesCallsITest3AndAnswersCreateResponse()
        {
            Message reply = Send(Request("Create", "<Resource xmlns='urn:test'/>", false));
            Assert.Equal(Transfer.Namespace + "/CreateResponse", reply.Headers.Action);
            Assert.Contains("ResourceCreated", reply.ToString());
            Assert.True(services.Printed("Validation"));
            Assert.True(services.Printed("ITest3.Ping2(12121212"));
        }

        [Fact]
        public void Get_AnswersFirstValuePlainAndResultSetInTransferForm()
        {
            Message plain = Send(Request("Get", null, false));
            Assert.Equal(Transfer.Namespace + "/GetResponse", plain.Headers.Action);
            Assert.Equal("123455555555555", plain.GetBody<string>());

            Message transfer = Send(Request("Get", "<Get xmlns='" + RT + "'><Expression Dialect='urn:dialect'>a</Expression></Get>", true));
            Assert.True(HasTransferHeader(transfer));
            XmlElement body = Call.Body(transfer);
            Assert.Equal("GetResult", body.LocalName);
            Assert.Equal(2, body.GetElementsByTagName("Result", RT).Count);
        }

        [Fact]
        public void Get_MoreExpressionsThanTheLimitIsRefused()
        {
            string body = "<Get xmlns='" + RT + "'><Expression Dialect='urn:dialect'>a</Expression><Expression Dialect='urn:dialect'>b</Expression></Get>";
            Assert.ThrowsAny<FaultException>(() => Send(Request("Get", body, true)));
        }

        [Fact]
        public void Put_AnswersPutResponseEchoingTheTransferHeader()
        {
            Message plain = Send(Request("Put", "<Resource xmlns='urn:test'/>", false));
            Assert.Equal(Transfer.Namespace + "/PutResponse", plain.Headers.Action);
            Assert.False(HasTransferHeader(plain));

            Message transfer = Send(Request("Put", "<Put xmlns='" + RT + "'><Fragment Mode='urn:replace' Dialect='urn:dialect'/></Put>", true));
            Assert.Equal(Transfer.Namespace + "/PutResponse", transfer.Headers.Action);
            Assert.True(HasTransferHeader(transfer));
        }

        [Fact]
        public void Delete_TakesTheResourceDescriptorHeaderAndAnswersDeleteResponse()
        {
            Message request = Request("Delete", null, false);
            request.Headers.Add(MessageHeader.CreateHeader("ResourceDescriptor", "http://www.servicebus.example/schemas/sb/2005/06/servicebus", new ResourceDescriptor() { Name = "MyResource" }));
            Assert.Equal(Transfer.Namespace + "/DeleteResponse", Send(request).Headers.Action);
        }
    }
}
