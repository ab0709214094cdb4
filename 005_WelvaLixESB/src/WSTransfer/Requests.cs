using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Linq;

namespace WelvaLix.WSTransfer
{
    /// <summary>
    /// WS-Transfer (2004/09) names, and the ResourceTransfer header that marks the resource-transfer form.
    /// </summary>
    public static class Transfer
    {
        public const string Namespace = "http://schemas.xmlsoap.org/ws/2004/09/transfer";
        public const string ResourceTransferNamespace = "http://schemas.xmlsoap.org/ws/2006/08/resourceTransfer";
        public const string ResourceTransfer = "ResourceTransfer";

        internal static bool IsResourceTransfer(Message message)
        {
            return message.Headers.FindHeader(ResourceTransfer, ResourceTransferNamespace) >= 0;
        }

        /// <summary>
        /// The children of the body element named in the resource-transfer namespace.
        /// </summary>
        internal static IEnumerable<XElement> Body(Message message, string name)
        {
            XElement body = null;
            if (!message.IsEmpty)
            {
                XmlDictionaryReader reader = message.GetReaderAtBodyContents();
                reader.MoveToContent();
                body = (XElement)XNode.ReadFrom(reader);
            }
            if (body == null || body.Name != XName.Get(name, ResourceTransferNamespace))
                throw new FaultException(string.Format("The resource-transfer request has no {0} body", name));
            return body.Elements();
        }

        internal static XElement Child(XElement parent, string name)
        {
            XElement child = parent == null ? null : parent.Element(XName.Get(name, ResourceTransferNamespace));
            if (child == null) throw new FaultException(string.Format("The resource-transfer request lacks {0}", name));
            return child;
        }

        internal static void Refuse(string reason, params object[] args)
        {
            throw new FaultException(string.Format(reason, args));
        }

        /// <summary>
        /// Refuses a value that isn't listed; a null list allows all.
        /// </summary>
        internal static void Supported(List<string> supported, IEnumerable<string> values, string what)
        {
            if (supported == null) return;
            foreach (string value in values)
            {
                if (!supported.Contains(value)) Refuse("Unsupported {0} '{1}'", what, value);
            }
        }

        /// <summary>
        /// Refuses more items than the limit; a limit of 0 allows all.
        /// </summary>
        internal static void Limit(int count, uint limit, string items)
        {
            if (limit > 0 && count > limit) Refuse("{0} {1}, at most {2} allowed", count, items, limit);
        }
    }

    public class CreateRequest
    {
        public bool IsResourceTransfer { get; protected set; }

        /// <summary>
        /// A Create when the message is in the resource-transfer form, else a plain CreateRequest.
        /// </summary>
        public static CreateRequest Create(Message message)
        {
            return Transfer.IsResourceTransfer(message) ? new Create(message) : new CreateRequest();
        }
    }

    public class Create : CreateRequest
    {
        internal Create(Message message)
        {
            IsResourceTransfer = true;
            XElement terminateAt = Transfer.Child(Transfer.Child(
                Transfer.Body(message, "Create").FirstOrDefault(e => e.Name.LocalName == "Metadata"), "Lifetime"), "TerminateAt");
            Metadata = new Metadata() { Lifetime = new Lifetime() { TerminateAt = new TerminateAt() {
                CurrentTime = XmlConvert.ToDateTime(Transfer.Child(terminateAt, "CurrentTime").Value, XmlDateTimeSerializationMode.RoundtripKind),
                TerminationTime = XmlConvert.ToDateTime(Transfer.Child(terminateAt, "TerminationTime").Value, XmlDateTimeSerializationMode.RoundtripKind),
            } } };
        }

        public Metadata Metadata { get; private set; }
    }

    public class Metadata
    {
        public Lifetime Lifetime { get; internal set; }
    }

    public class Lifetime
    {
        public TerminateAt TerminateAt { get; internal set; }
    }

    public class TerminateAt
    {
        public DateTime CurrentTime { get; internal set; }
        public DateTime TerminationTime { get; internal set; }
    }

    public class GetRequest
    {
        public bool IsResourceTransfer { get; protected set; }

        /// <summary>
        /// A Get when the message is in the resource-transfer form, else a plain GetRequest.
        /// </summary>
        public static GetRequest Create(Message message)
        {
            return Transfer.IsResourceTransfer(message) ? new Get(message) : new GetRequest();
        }
    }

    public class Expression
    {
        public string Dialect { get; internal set; }
    }

    public class Get : GetRequest
    {
        internal Get(Message message)
        {
            IsResourceTransfer = true;
            Expressions = Transfer.Body(message, "Get").Where(e => e.Name.LocalName == "Expression")
                .Select(e => new Expression() { Dialect = (string)e.Attribute("Dialect") }).ToList();
        }

        public List<Expression> Expressions { get; private set; }

        /// <summary>
        /// Refuses an expression whose dialect isn't listed; a null list allows all.
        /// </summary>
        public void Validate(List<string> supportedDialects)
        {
            Transfer.Supported(supportedDialects, Expressions.Select(e => e.Dialect), "dialect");
        }

        /// <summary>
        /// Refuses more expressions than the limit; a limit of 0 allows all.
        /// </summary>
        public void Validate(uint expressionsLimit)
        {
            Transfer.Limit(Expressions.Count, expressionsLimit, "expressions");
        }
    }

    public class PutRequest
    {
        public bool IsResourceTransfer { get; protected set; }

        /// <summary>
        /// A Put when the message is in the resource-transfer form, else a plain PutRequest.
        /// </summary>
        public static PutRequest Put(Message message)
        {
            return Transfer.IsResourceTransfer(message) ? new Put(message) : new PutRequest();
        }
    }

    public class Fragment
    {
        public string Mode { get; internal set; }
        public string Dialect { get; internal set; }
    }

    public class Put : PutRequest
    {
        internal Put(Message message)
        {
            IsResourceTransfer = true;
            Fragments = Transfer.Body(message, "Put").Where(e => e.Name.LocalName == "Fragment")
                .Select(e => new Fragment() { Mode = (string)e.Attribute("Mode"), Dialect = (string)e.Attribute("Dialect") }).ToList();
        }

        public List<Fragment> Fragments { get; private set; }

        /// <summary>
        /// Refuses a resource-transfer put without fragments.
        /// </summary>
        public void Validate()
        {
            if (Fragments.Count == 0) Transfer.Refuse("The put has no fragment");
        }

        /// <summary>
        /// Refuses a fragment whose dialect isn't listed; a null list allows all.
        /// </summary>
        public void Validate(List<string> supportedDialects)
        {
            Transfer.Supported(supportedDialects, Fragments.Select(f => f.Dialect), "dialect");
        }

        /// <summary>
        /// Refuses a fragment whose mode isn't listed; a null list allows all.
        /// </summary>
        public void ValidateModes(List<string> supportedModes)
        {
            Transfer.Supported(supportedModes, Fragments.Select(f => f.Mode), "mode");
        }

        /// <summary>
        /// Refuses more fragments than the limit; a limit of 0 allows all.
        /// </summary>
        public void Validate(uint fragmentsLimit)
        {
            Transfer.Limit(Fragments.Count, fragmentsLimit, "fragments");
        }
    }

    public class DeleteRequest
    {
    }
}
