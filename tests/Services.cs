using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The outside services and the example host's workflow services, opened once in the test process
    /// as their programs open them.
    /// </summary>
    public sealed class ServicesFixture : IDisposable
    {
        readonly List<ICommunicationObject> hosts = new List<ICommunicationObject>();
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        public ServicesFixture()
        {
            Console.SetOut(TextWriter.Synchronized(output));
            hosts.AddRange(OutsideServices.Program.Open());
            hosts.AddRange(WorkflowHost.Program.Open());
        }

        /// <summary>What the services printed so far.</summary>
        public string Output { get { return output.ToString(); } }

        int mark;

        /// <summary>Printed looks only at what the services print from now on.</summary>
        public void Mark()
        {
            mark = Output.Length;
        }

        /// <summary>Waits up to ten seconds for the services to print text after the mark.</summary>
        public bool Printed(string text)
        {
            for (int i = 0; i < 100 && !Output.Substring(mark).Contains(text); i++) Thread.Sleep(100);
            return Output.Substring(mark).Contains(text);
        }

        public void Dispose()
        {
            foreach (ICommunicationObject host in hosts) host.Abort();
            Console.SetOut(console);
        }
    }

    [CollectionDefinition("services")]
    public class ServicesCollection : ICollectionFixture<ServicesFixture>
    {
    }

    /// <summary>Channels to the services, on the binding the configurations use.</summary>
    public static class Call
    {
        public static T Channel<T>(int port, string path)
        {
            return new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), string.Format("net.tcp://localhost:{0}/{1}", port, path)).CreateChannel();
        }

        /// <summary>The body element of a message.</summary>
        public static XmlElement Body(Message message)
        {
            XmlDocument body = new XmlDocument();
            body.Load(message.GetReaderAtBodyContents());
            return body.DocumentElement;
        }

        /// <summary>Sends a message as it is and returns the buffered answer.</summary>
        public static MessageBuffer Send(int port, string path, Message request)
        {
            Message reply = Channel<IRawService>(port, path).Process(request);
            return reply.CreateBufferedCopy(int.MaxValue);
        }
    }

    [ServiceContract]
    public interface IRawService
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Process(Message request);
    }
}
