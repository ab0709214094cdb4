/*
 * Transforms a message with one mediator's stylesheet. Execute takes its own mediator collection,
 * or else its parent Mediator's, and picks an element by name or by index. It copies the node that
 * the element's Xpath selects from the input body into a fresh document. It then runs the
 * stylesheet, found next to the collection's file, with Parameters as XSLT arguments. The output
 * becomes the body of a new message that keeps the input's version and action. The output stream
 * is handed to that message, which reads its body from it later.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Workflow.ComponentModel;
using System.Xml;
using System.Xml.Xsl;
using WelvaLix.ESB;

namespace MediatorActivityLibrary
{
    /// <summary>
    /// Applies one mediator's stylesheet to the node its Xpath selects in the input body; the result is
    /// the body of MessageOutput.
    /// </summary>
    public class XslProcessor : Activity
    {
        public static DependencyProperty MediatorsProperty = DependencyProperty.Register("Mediators", typeof(MediatorElementCollection), typeof(XslProcessor));
        public static DependencyProperty MessageInputProperty = DependencyProperty.Register("MessageInput", typeof(Message), typeof(XslProcessor));
        public static DependencyProperty MessageOutputProperty = DependencyProperty.Register("MessageOutput", typeof(Message), typeof(XslProcessor));

        /// <summary>
        /// Created with this activity as owner, so Parameters is never null and designer bindings
        /// are added to it.
        /// </summary>
        public XslProcessor()
        {
            Parameters = new WorkflowParameterBindingCollection(this);
        }

        /// <summary>
        /// Picks the mediator by name; when it is empty, by MediatorIndex.
        /// </summary>
        public string MediatorName { get; set; }
        /// <summary>
        /// Used only when MediatorName is null or empty.
        /// </summary>
        public int MediatorIndex { get; set; }

        /// <summary>
        /// Stylesheet parameters, each passed under its ParameterName.
        /// </summary>
        public WorkflowParameterBindingCollection Parameters { get; private set; }

        public MediatorElementCollection Mediators
        {
            get { return (MediatorElementCollection)GetValue(MediatorsProperty); }
            set { SetValue(MediatorsProperty, value); }
        }

        public Message MessageInput
        {
            get { return (Message)GetValue(MessageInputProperty); }
            set { SetValue(MessageInputProperty, value); }
        }

        public Message MessageOutput
        {
            get { return (Message)GetValue(MessageOutputProperty); }
            set { SetValue(MessageOutputProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // The activity's own collection takes precedence. The parent's collection is used only
            // when the parent is a Mediator; any other parent with no own collection leads to the
            // exception below.
            MediatorElementCollection mediators = Mediators ?? (Parent is Mediator ? ((Mediator)Parent).Mediators : null);
            if (mediators == null) throw new InvalidOperationException(string.Format("{0}: no mediators", Name));
            // With a name, LINQ First throws InvalidOperationException when no element has that
            // name. The first match is used when names repeat.
            MediatorElement mediator = string.IsNullOrEmpty(MediatorName)
                ? mediators[MediatorIndex]
                : mediators.Cast<MediatorElement>().First(m => m.Name == MediatorName);

            Message input = MessageInput;
            XmlDocument document = new XmlDocument();
            // A null or empty input leaves the document empty, so the stylesheet runs against an
            // empty document.
            if (input != null && !input.IsEmpty)
            {
                XmlDocument body = new XmlDocument();
                body.Load(input.GetReaderAtBodyContents());
                // An Xpath of "/" selects the body document itself, which is then used as it
                // stands. Another match is deep-copied in as the new document's root, and no match
                // leaves the document empty.
                XmlNode node = body.SelectSingleNode(mediator.Xpath);
                if (node is XmlDocument) document = body;
                else if (node != null) document.AppendChild(document.ImportNode(node, true));
            }

            XslCompiledTransform xslt = new XslCompiledTransform();
            // Xslt is relative to the folder of the mediators' file. For example, with File
            // "c:\cfg\m.config" and Xslt "a.xslt" it loads "c:\cfg\a.xslt". A relative File is
            // first resolved against the current directory by GetFullPath.
            xslt.Load(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(mediators.File)), mediator.Xslt));
            XsltArgumentList arguments = new XsltArgumentList();
            foreach (WorkflowParameterBinding parameter in Parameters)
            {
                // Bindings whose value is null are skipped. Names go in with an empty namespace
                // URI, matching unprefixed xsl:param declarations.
                if (parameter.Value != null) arguments.AddParam(parameter.ParameterName, string.Empty, parameter.Value);
            }
            MemoryStream result = new MemoryStream();
            // Disposing the writer flushes all output into the stream before Position is reset to
            // 0 for reading.
            using (XmlWriter writer = XmlWriter.Create(result, new XmlWriterSettings() { OmitXmlDeclaration = true }))
            {
                xslt.Transform(document, arguments, writer);
            }
            result.Position = 0;

            // The reader stays open: the message reads its body from it.
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(result, XmlDictionaryReaderQuotas.Max);
            // Without an input, the version falls back to MessageVersion.Default and the action to
            // the current request's, which requires a current OperationContext.
            MessageOutput = Message.CreateMessage(
                input != null ? input.Version : MessageVersion.Default,
                input != null ? input.Headers.Action : OperationContext.Current.IncomingMessageHeaders.Action,
                reader);
            return ActivityExecutionStatus.Closed;
        }
    }
}
