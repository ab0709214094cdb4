#pragma warning disable 1591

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

    [ToolboxItem(typeof(ActivityToolboxItem)), Designer(typeof(WSRTActivityDesigner), typeof(System.ComponentModel.Design.IDesigner))]

    /// <summary>
    /// Represents the Delete operation of the apliccation service using the WSTransfer specification.
    /// This operation only allows to the client specifiy the unique name of a resource. 
    /// </summary>
    public class WSRT_Delete : SequenceActivity
    {      
        /// <summary>
        /// Its only use in this class is to decide whether an untyped reply is produced.
        /// </summary>
        public static DependencyProperty MessageRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageRequest", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Delete));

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

        public static DependencyProperty MessageResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageResponse", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Delete));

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

        public static DependencyProperty DeleteRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DeleteRequest", typeof(WelvaLix.WSTransfer.DeleteRequest), typeof(WSRT_Delete));

        /// <summary>
        /// Delete Request Message
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("DeleteRequest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
        public WelvaLix.WSTransfer.DeleteRequest DeleteRequest
        {
            get
            {
                return ((WelvaLix.WSTransfer.DeleteRequest)(base.GetValue(DeleteRequestProperty)));
            }
            set
            {
                base.SetValue(DeleteRequestProperty, value);
            }
        }

        /// <summary>
        /// A new, empty DeleteResponse is stored on every run, after the children are scheduled.
        /// </summary>
        public static DependencyProperty DeleteResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DeleteResponse", typeof(WelvaLix.WSTransfer.DeleteResponse), typeof(WSRT_Delete));

        /// <summary>
        /// Delete Response Message
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("DeleteResponse")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.DeleteResponse DeleteResponse
        {
            get
            {
                return ((WelvaLix.WSTransfer.DeleteResponse)(base.GetValue(DeleteResponseProperty)));
            }
            set
            {
                base.SetValue(DeleteResponseProperty, value);
            }
        }
           
        /// <summary>
        /// Replaced wholesale in Execute when the request carries the descriptor header, so a
        /// reference taken to the earlier instance no longer points at the current one.
        /// </summary>
        public static DependencyProperty ResourceDescriptorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ResourceDescriptor", typeof(WelvaLix.WSTransfer.ResourceDescriptor), typeof(WSRT_Delete));
        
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

        public WSRT_Delete()
        {
            InitializeComponent();
        }

        #endregion

	    #region Methods

        /// <summary>
        /// The blank descriptor is what remains when the incoming message has no descriptor header.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            ResourceDescriptor = new ResourceDescriptor();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "WSRT_Delete";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // The name and namespace match the header the Create activity attaches to its endpoint
            // reference; FindHeader returns -1 when no header matches, and
            // OperationContext.Current must be set, as inside a WCF service call.
            int index = OperationContext.Current.IncomingMessageHeaders.FindHeader("ResourceDescriptor", "http://www.servicebus.example/schemas/sb/2005/06/servicebus");
            if (index >= 0)
            {
                 // GetHeader deserializes the header body into a ResourceDescriptor, replacing the
                 // blank instance.
                 ResourceDescriptor = OperationContext.Current.IncomingMessageHeaders.GetHeader<WelvaLix.WSTransfer.ResourceDescriptor>(index);
            }
            
            // For a sequence with children the base call only schedules them, so the lines after
            // it run before any child has executed.
            ActivityExecutionStatus result = base.Execute(executionContext);
            // The reply takes no input, so building it before the children run loses nothing.
            DeleteResponse = new WelvaLix.WSTransfer.DeleteResponse();
            // As in the other operations, an untyped reply is made only when the request was bound
            // as a message.
            if (MessageRequest != null)
            {                                
                MessageResponse = DeleteResponse.CreateMessage();
            }
            // Returning the base status keeps the activity open until its children finish.
            return result;
        }

        #endregion
    }
}
