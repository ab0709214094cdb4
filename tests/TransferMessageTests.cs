/*
 * Parses WS-Transfer requests into their plain or resource-transfer objects, checks their Validate
 * rules, and checks the messages the response classes write. A request counts as resource-transfer
 * only when it carries the ResourceTransfer header, which Request adds through
 * TransferServiceTests.Request. GetWith and PutWith build the matching Get and Put bodies from the
 * dialects and modes they are given.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using WelvaLix.WSTransfer;
using Xunit;

namespace Enterprise.Tests
{
    public class TransferMessageTests
    {
        const string RT = "http://schemas.xmlsoap.org/ws/2006/08/resourceTransfer";

        static Message Request(string operation, string body)
        {
            return TransferServiceTests.Request(operation, body, true);
        }

        static Get GetWith(params string[] dialects)
        {
            // Each dialect becomes one Expression element with the text /a. For example,
            // GetWith("urn:xpath", "urn:other") yields a Get with two expressions.
            string body = "<Get xmlns='" + RT + "'>";
            foreach (string dialect in dialects) body += "<Expression Dialect='" + dialect + "'>/a</Expression>";
            return (Get)GetRequest.Create(Request("Get", body + "</Get>"));
        }

        static Put PutWith(params string[] modeAndDialect)
        {
            string body = "<Put xmlns='" + RT + "'>";
            // Arguments come in mode, dialect pairs. An odd count throws IndexOutOfRangeException
            // when the last pair is read.
            for (int i = 0; i < modeAndDialect.Length; i += 2) body += "<Fragment Mode='" + modeAndDialect[i] + "' Dialect='" + modeAndDialect[i + 1] + "' />";
            return (Put)PutRequest.Put(Request("Put", body + "</Put>"));
        }

        [Fact]
        public void Requests_ParsePlainAndResourceTransferForms()
        {
            // Without the header, every request stays in its plain form, even when a body is
            // present.
            Assert.False(CreateRequest.Create(TransferServiceTests.Request("Create", "<R xmlns='urn:test'/>", false)).IsResourceTransfer);
            Assert.False(GetRequest.Create(TransferServiceTests.Request("Get", null, false)) is Get);
            Assert.False(PutRequest.Put(TransferServiceTests.Request("Put", "<R xmlns='urn:test'/>", false)).IsResourceTransfer);

            // With the header, the TerminateAt times in a Create body are read as UTC DateTime
            // values.
            Create create = (Create)CreateRequest.Create(Request("Create", "<Create xmlns='" + RT + "'><Metadata><Lifetime><TerminateAt>" +
                "<CurrentTime>2026-12-14T10:00:00Z</CurrentTime><TerminationTime>2026-12-15T10:00:00Z</TerminationTime></TerminateAt></Lifetime></Metadata></Create>"));
            Assert.True(create.IsResourceTransfer);
            Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc), create.Metadata.Lifetime.TerminateAt.CurrentTime);
            Assert.Equal(new DateTime(2026, 12, 15, 10, 0, 0, DateTimeKind.Utc), create.Metadata.Lifetime.TerminateAt.TerminationTime);

            Get get = GetWith("urn:xpath", "urn:other");
            Assert.Equal(new[] { "urn:xpath", "urn:other" }, get.Expressions.ConvertAll(e => e.Dialect));
            Put put = PutWith("urn:replace", "urn:xpath");
            Assert.Equal("urn:replace", put.Fragments[0].Mode);
            Assert.Equal("urn:xpath", put.Fragments[0].Dialect);
        }

        [Fact]
        public void Requests_ResourceTransferFormWithoutItsBodyIsRefused()
        {
            // With the header, an empty Metadata or a missing Get body is refused with a
            // FaultException rather than read as the plain form.
            Assert.Throws<FaultException>(() => CreateRequest.Create(Request("Create", "<Create xmlns='" + RT + "'><Metadata /></Create>")));
            Assert.Throws<FaultException>(() => GetRequest.Create(Request("Get", null)));
        }

        [Fact]
        public void Get_ValidatesDialectsAndExpressionsLimit()
        {
            Get get = GetWith("urn:xpath", "urn:other");
            // The dialect list must hold every expression's dialect, and a null list accepts any
            // dialect.
            Assert.Throws<FaultException>(() => get.Validate(new List<string>() { "urn:xpath" }));
            get.Validate(new List<string>() { "urn:xpath", "urn:other" });
            get.Validate((List<string>)null);
            // The number caps the expression count. Two expressions fail a cap of 1 and pass a cap
            // of 2, and 0 sets no cap.
            Assert.Throws<FaultException>(() => get.Validate(1u));
            get.Validate(2u);
            get.Validate(0u);
        }

        [Fact]
        public void Put_ValidatesFragmentsModesDialectsAndLimit()
        {
            // A Put with no fragments is refused.
            Assert.Throws<FaultException>(() => PutWith().Validate());
            Put put = PutWith("urn:replace", "urn:xpath", "urn:insert", "urn:other");
            put.Validate();
            // Dialects are checked against the fragments' dialects only, so listing urn:insert,
            // which is a mode, doesn't let urn:other through.
            Assert.Throws<FaultException>(() => put.Validate(new List<string>() { "urn:xpath", "urn:insert" }));
            put.Validate(new List<string>() { "urn:xpath", "urn:other" });
            put.Validate((List<string>)null);
            // The modes list must hold every fragment's mode, here urn:replace and urn:insert.
            Assert.Throws<FaultException>(() => put.ValidateModes(new List<string>() { "urn:replace", "urn:xpath", "urn:other" }));
            put.ValidateModes(new List<string>() { "urn:replace", "urn:insert" });
            put.ValidateModes(null);
            Assert.Throws<FaultException>(() => put.Validate(1u));
            put.Validate(0u);
        }

        [Fact]
        public void Responses_WriteActionHeaderAndBody()
        {
            // Passing true adds the ResourceTransfer header. The ResourceCreated body, in
            // Transfer.Namespace, carries the endpoint address as its text.
            Message created = new CreateResponse(true, new EndpointAddress("net.tcp://localhost:9008/Resource")).CreateMessage();
            Assert.Equal(MessageVersion.Default, created.Version);
            Assert.Equal(Transfer.Namespace + "/CreateResponse", created.Headers.Action);
            Assert.True(created.Headers.FindHeader("ResourceTransfer", RT) >= 0);
            XmlElement body = Call.Body(created);
            Assert.Equal("ResourceCreated", body.LocalName);
            Assert.Equal(Transfer.Namespace, body.NamespaceURI);
            Assert.Equal("net.tcp://localhost:9008/Resource", body.InnerText);

            XmlDocument resource = new XmlDocument();
            resource.LoadXml("<Resource xmlns='urn:test'>r</Resource>");
            // With false, no header is written, and the body is the resource element exactly as
            // given.
            Message got = new GetResponse(false) { Resource = resource.DocumentElement }.CreateMessage();
            Assert.Equal(Transfer.Namespace + "/GetResponse", got.Headers.Action);
            Assert.True(got.Headers.FindHeader("ResourceTransfer", RT) < 0);
            Assert.Equal("<Resource xmlns=\"urn:test\">r</Resource>", Call.Body(got).OuterXml);

            Assert.Equal(Transfer.Namespace + "/DeleteResponse", new DeleteResponse().CreateMessage().Headers.Action);
        }
    }
}
