/*
 * Defines a workflow activity that answers with service metadata as an untyped WCF message.
 * Execute first raises Invoking, then takes WSDL from the Wsdl property or, if that is empty, from
 * configuration found on the current WCF service host. It parses the WSDL as inline XML or loads
 * it from a location. It wraps the root element in a GetResponse and stores the resulting Message
 * in MessageResponse.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

using WelvaLix.WSTransfer;
using WelvaLix.ESB;

namespace WelvaLix.WSTransferActivity
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [Designer(typeof(WSRTActivityDesigner), typeof(IDesigner))]
	public class WSRT_Mex : Activity
	{
        #region Properties

        /// <summary>
        /// The two messages are workflow dependency properties, so they can be bound to other
        /// activities' properties in the designer; Wsdl is a plain field instead.
        /// </summary>
        public static DependencyProperty MessageRequestProperty = DependencyProperty.Register("MessageRequest", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Mex));

        [Description("UnTyped Message Request")]
        [Category("Message")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.ServiceModel.Channels.Message MessageRequest
        {
            get
            {
                return ((System.ServiceModel.Channels.Message)(base.GetValue(WSRT_Mex.MessageRequestProperty)));
            }
            set
            {
                base.SetValue(WSRT_Mex.MessageRequestProperty, value);
            }
        }
        
        public static DependencyProperty MessageResponseProperty = DependencyProperty.Register("MessageResponse", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Mex));

        [Description("UnTyped Message Response")]
        [Category("Message")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.ServiceModel.Channels.Message MessageResponse
        {
            get
            {
                return ((System.ServiceModel.Channels.Message)(base.GetValue(WSRT_Mex.MessageResponseProperty)));
            }
            set
            {
                base.SetValue(WSRT_Mex.MessageResponseProperty, value);
            }
        }

		/// <summary>
		/// Holds either inline WSDL XML or a location to load it from; Execute tells the two apart
		/// by the first non-blank character.
		/// </summary>
		private string wsdl;
        public string Wsdl
        {
            get { return this.wsdl; }
            set { this.wsdl = value; }
        }

        #endregion
        /// <summary>
        /// Handlers are stored on the activity through AddHandler and fired by RaiseEvent before
        /// anything else in Execute, so a handler can still assign Wsdl before it is checked.
        /// </summary>
        public static DependencyProperty InvokingEvent = DependencyProperty.Register("Invoking", typeof(EventHandler), typeof(WSRT_Mex));

        [Description("Please specify the method to be called before the activity is executed")]
        [Category("Handlers")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler Invoking
        {
            add
            {
                base.AddHandler(InvokingEvent, value);
            }
            remove
            {
                base.RemoveHandler(InvokingEvent, value);
            }
        }

		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "WSRT_Mex";
		}


        #region Constructor

        public WSRT_Mex()
		{           
			InitializeComponent();
		}
        #endregion Constructor
		
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
		}
        #region Execute

        protected override ActivityExecutionStatus Execute (ActivityExecutionContext executionContext) {

            // raise handler event
            this.RaiseEvent (WSRT_Mex.InvokingEvent, this, EventArgs.Empty);

            // With no Wsdl set, the activity needs a WCF call in progress to reach the host's
            // configuration. The value found is written back to Wsdl, so later executions of this
            // same instance skip the lookup.
            if (string.IsNullOrEmpty(Wsdl)) {
                
                if (OperationContext.Current != null) {
                    ServiceConfigDataService service = OperationContext.Current.Host.Extensions.Find<ServiceConfigDataService>();
                    Wsdl = service.ServiceConfigData.Wsdl;
                }
                else {
                    throw new InvalidOperationException(string.Format(
                        "The {0} activity must run within the ReceiveActivity - valid OperationContext.Current", Name));
                }
                // The configuration may still hold no WSDL; execution then stops with
                // ArgumentException instead of trying to parse an empty string.
                if (string.IsNullOrEmpty(Wsdl)) { 
                    throw new ArgumentException("Missing wsdl metadata in the config");
                }
            }

            XmlDocument wsdlDoc = new XmlDocument(); 
            // A null resolver keeps XmlDocument from fetching external DTDs or entities referenced
            // by the WSDL.
            wsdlDoc.XmlResolver = null;
            // Leading whitespace is ignored, so "  <definitions ...>" is parsed as inline XML,
            // while "service.wsdl" or a URL is passed to Load as a location.
            if (Wsdl.Trim().StartsWith("<")) wsdlDoc.LoadXml(Wsdl);
            else wsdlDoc.Load(Wsdl);

            // The root element of the WSDL becomes the response resource, which CreateMessage
            // turns into the outgoing Message.
            GetResponse response = new GetResponse(false);
            response.Resource = wsdlDoc.DocumentElement;

            MessageResponse = response.CreateMessage(); 

            // All the work happens synchronously, so the activity closes at once.
            return ActivityExecutionStatus.Closed;
        }
        #endregion Execute
    }
}
