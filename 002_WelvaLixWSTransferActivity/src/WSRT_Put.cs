/*
 * Implements a workflow activity for a WS-Transfer Put request. It obtains a typed PutRequest,
 * runs the validation checks for transfer requests, loads the resource descriptor from the
 * incoming headers, schedules its child activities and prepares the reply. The reply is built from
 * the request's transfer flag alone, so Execute creates it straight after scheduling the children
 * and the class needs no OnSequenceComplete override. Validation settings are plain properties set
 * on the activity, and the blank descriptor created by InitializeProperties serves when no
 * descriptor header arrives.
 */
namespace WelvaLix.WSTransferActivity
{
    using System.ComponentModel;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using WelvaLix.WSTransfer;
    using System.ServiceModel.Channels;
    using System.ServiceModel;
    using System.Collections.Generic;

    [ToolboxItem(typeof(ActivityToolboxItem)), Designer(typeof(WSRTActivityDesigner), typeof(System.ComponentModel.Design.IDesigner))]
    
    /// <summary>
    /// Represents the Put operation of the apliccation service using the WSTransfer specification.
    /// This operation allows to the client modify the resource with or without specifying the id of a resource using expressions. 
    /// </summary>
    public class WSRT_Put : SequenceActivity
    {      
        public static DependencyProperty MessageRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageRequest", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Put));
        
        /// <summary>
        /// Represents the Request Message
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("UnTyped Message Request")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]       
        public System.ServiceModel.Channels.Message MessageRequest
        {
            get
            {
                return ((System.ServiceModel.Channels.Message)(base.GetValue(MessageRequestProperty)));
            }
            set
            {
                base.SetValue(MessageRequestProperty, value);
            }
        }

        public static DependencyProperty MessageResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageResponse", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Put));

        /// <summary>
        /// Represents the Response Message
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("UnTyped Message Response")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.ServiceModel.Channels.Message MessageResponse
        {
            get
            {
                return ((System.ServiceModel.Channels.Message)(base.GetValue(MessageResponseProperty)));
            }
            set
            {
                base.SetValue(MessageResponseProperty, value);
            }
        }

        /// <summary>
        /// A bound PutRequest is used as is; otherwise Execute builds one from MessageRequest
        /// through PutRequest.Put.
        /// </summary>
        public static DependencyProperty PutRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PutRequest", typeof(WelvaLix.WSTransfer.PutRequest), typeof(WSRT_Put));

        /// <summary>
        /// Put Request Message, No aplicable when uses Expressions.
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("PutRequest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
        public WelvaLix.WSTransfer.PutRequest PutRequest
        {
            get
            {
                return ((WelvaLix.WSTransfer.PutRequest)(base.GetValue(PutRequestProperty)));
            }
            set
            {
                base.SetValue(PutRequestProperty, value);
            }
        }

        public static DependencyProperty PutResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("PutResponse", typeof(WelvaLix.WSTransfer.PutResponse), typeof(WSRT_Put));

        /// <summary>
        /// Put Response Message.
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("PutResponse")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.PutResponse PutResponse
        {
            get
            {
                return ((WelvaLix.WSTransfer.PutResponse)(base.GetValue(PutResponseProperty)));
            }
            set
            {
                base.SetValue(PutResponseProperty, value);
            }
        }

        /// <summary>
        /// Replaced by the deserialized header when the request carries one; otherwise the blank
        /// instance from InitializeProperties stays.
        /// </summary>
        public static DependencyProperty ResourceDescriptorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ResourceDescriptor", typeof(WelvaLix.WSTransfer.ResourceDescriptor), typeof(WSRT_Put));
        
        /// <summary>
        /// ResourceDescriptor Message Header, Use this activity for filling the resource descriptor header.
        /// </summary>
        [Category("Resource")]
        [Browsable(true)]
        [Description("ResourceDescriptor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.ResourceDescriptor ResourceDescriptor
        {
            get
            {
                return ((WelvaLix.WSTransfer.ResourceDescriptor)(base.GetValue(ResourceDescriptorProperty)));
            }
            set
            {
                base.SetValue(ResourceDescriptorProperty, value);
            }
        }

        #region Constructors

        public WSRT_Put()
        {
            InitializeComponent();
        }

        #endregion

	    #region Methods

        /// <summary>
        /// The blank descriptor is the fallback when no descriptor header arrives.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            ResourceDescriptor = new ResourceDescriptor();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "WSRT_Put";
        }

        /// <summary>
        /// Plain, unbound settings handed to the transfer-request checks in Execute; unset lists
        /// stay null and an unset limit is zero.
        /// </summary>
        private List<string> _SupportedDialects;

        public List<string> SupportedDialects
        {
            get { return _SupportedDialects; }
            set { _SupportedDialects = value; }
        }

        private List<string> _SupportedModes;

        public List<string> SupportedModes
        {
            get { return _SupportedModes; }
            set { _SupportedModes = value; }
        }

        private uint _FragmentsLimit;

        public uint FragmentsLimit
        {
            get { return _FragmentsLimit; }
            set { _FragmentsLimit = value; }
        }
        
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Parses the untyped message only when nothing was bound to PutRequest.
            if (PutRequest == null)
            {
                PutRequest = WelvaLix.WSTransfer.PutRequest.Put(MessageRequest);
            }                   

            // The four checks run in this order and only for transfer requests; the cast to Put
            // throws InvalidCastException for a transfer request of another type, and any check
            // that throws stops Execute before the header is read or any child is scheduled.
            if (PutRequest.IsResourceTransfer)
            {
                ((Put)PutRequest).Validate();
                ((Put)PutRequest).Validate(SupportedDialects);
                ((Put)PutRequest).ValidateModes(SupportedModes);
                ((Put)PutRequest).Validate(FragmentsLimit);
            }

            // Same header lookup as the Delete and Get activities; -1 means the header is absent.
            int index = OperationContext.Current.IncomingMessageHeaders.FindHeader("ResourceDescriptor", "http://www.servicebus.example/schemas/sb/2005/06/servicebus");
            if (index >= 0)
            {
                ResourceDescriptor = OperationContext.Current.IncomingMessageHeaders.GetHeader<WelvaLix.WSTransfer.ResourceDescriptor>(index);
            }

            // The base call schedules the children without running them, so the reply below is
            // ready before any child executes.
            ActivityExecutionStatus result = base.Execute(executionContext);
            // The response carries only the request's transfer flag, which is already fixed at
            // this point.
            PutResponse = new PutResponse(PutRequest.IsResourceTransfer);
            // An untyped reply is produced only for an untyped request; typed callers read
            // PutResponse.
            if (MessageRequest != null)
            {
                MessageResponse = PutResponse.CreateMessage();
            }
            return result;
        }

        #endregion
    }
}
