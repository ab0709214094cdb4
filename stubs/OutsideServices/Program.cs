// Stand-in for the outside services behind the host's client endpoints Ping (ITest) and dada, dada2
// (ITest3): each operation prints its call and answers from its inputs.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml;
using Contract;

namespace OutsideServices
{
    public class OutsideTest : ITest
    {
        public void Ping(int value)
        {
            Console.WriteLine("ITest.Ping({0})", value);
        }

        public string Ping2(int value)
        {
            Console.WriteLine("ITest.Ping2({0})", value);
            return "Ping2: " + value;
        }

        public string Ping3(string text1, string text2)
        {
            Console.WriteLine("ITest.Ping3(\"{0}\", \"{1}\")", text1, text2);
            return "Ping3: " + text1 + " " + text2;
        }
    }

    public class OutsideTest3 : ITest3
    {
        public string Ping2(int value, IDictionary<XmlQualifiedName, string> context)
        {
            Console.WriteLine("ITest3.Ping2({0}, {1} context values)", value, context == null ? 0 : context.Count);
            return "Ping2: " + value;
        }

        public string Ping3(string text)
        {
            Console.WriteLine("ITest3.Ping3(\"{0}\")", text);
            return "Ping3: " + text;
        }
    }

    public static class Program
    {
        public static ServiceHost[] Open()
        {
            return new[]
            {
                Open(typeof(OutsideTest), typeof(ITest), "net.tcp://localhost:9101/ITest"),
                Open(typeof(OutsideTest3), typeof(ITest3), "net.tcp://localhost:9102/ITest3"),
            };
        }

        static ServiceHost Open(Type service, Type contract, string address)
        {
            ServiceHost host = new ServiceHost(service);
            host.AddServiceEndpoint(contract, new NetTcpBinding(SecurityMode.None), address);
            host.Open();
            Console.WriteLine("{0}: {1}", contract.Name, address);
            return host;
        }

        static void Main(string[] args)
        {
            ServiceHost[] hosts = Open();
            Console.WriteLine("Press Enter to stop ...");
            Console.ReadLine();
            foreach (ServiceHost host in hosts) host.Close();
        }
    }
}
