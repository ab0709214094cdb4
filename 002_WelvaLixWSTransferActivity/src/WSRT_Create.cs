/*
 * Implements a workflow activity that answers a WS-Transfer Create request by running its child
 * activities and then returning an endpoint reference for the new resource. Execute makes sure a
 * typed CreateRequest exists, building it from the untyped MessageRequest when none is bound, and
 * fills the shared ResourceDescriptor with lifetime, name and topic before scheduling the
 * children. When every child has closed, OnSequenceComplete packs that same descriptor into an
 * address header and picks the resource URI. It then stores the typed CreateResponse, plus an
 * untyped MessageResponse when the request arrived as a message. Execute writes into the
 * descriptor without a null check, so InitializeProperties must have created it first.
 */
namespace WelvaLix.WSTransferActivity
{
    using System;
    using System.ComponentModel;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using WelvaLix.WSTransfer;
    using System.ServiceModel.Channels;
    using System.ServiceModel;
    using System.Collections.Generic;

    /// <summary>
    /// The toolbox item and designer attributes let the activity be placed from the toolbox and
    /// drawn by WSRTActivityDesigner in the workflow designer.
    /// </summary>
    [ToolboxItem(typeof(ActivityToolboxItem)), Designer(typeof(WSRTActivityDesigner), typeof(System.ComponentModel.Design.IDesigner))]

    /// <summary>
    /// Represents the Create operation of the apliccation service using the WSTransfer specification.
    /// </summary>
    public class WSRT_Create : SequenceActivity
    {
        /// <summary>
        /// Each message and resource value is a registered dependency property, so it is stored per
        /// activity instance and can be bound to properties of other activities; the wrappers below
        /// only forward to GetValue and SetValue.
        /// </summary>
        public static DependencyProperty MessageRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageRequest", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Create));        
        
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

        public static DependencyProperty MessageResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageResponse", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Create));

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
        /// A bound typed request takes precedence: Execute builds one from MessageRequest only when
        /// this is still null.
        /// </summary>
        public static DependencyProperty CreateRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CreateRequest", typeof(WelvaLix.WSTransfer.CreateRequest), typeof(WSRT_Create));

        /// <summary>
        /// Create Request Message.
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("CreateRequest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.CreateRequest CreateRequest
        {
            get
            {
                return ((WelvaLix.WSTransfer.CreateRequest)(base.GetValue(CreateRequestProperty)));
            }
            set
            {
                base.SetValue(CreateRequestProperty, value);
            }
        }

        /// <summary>
        /// Assigned in OnSequenceComplete on every completed run, whether or not MessageRequest was
        /// bound.
        /// </summary>
        public static DependencyProperty CreateResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CreateResponse", typeof(WelvaLix.WSTransfer.CreateResponse), typeof(WSRT_Create));

        /// <summary>
        /// Create Response Message.
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("CreateResponse")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.CreateResponse CreateResponse
        {
            get
            {
                return ((WelvaLix.WSTransfer.CreateResponse)(base.GetValue(CreateResponseProperty)));
            }
            set
            {
                base.SetValue(CreateResponseProperty, value);
            }
        }

        /// <summary>
        /// The same instance is filled by Execute, can be altered by the children, and is then
        /// placed into the reply's address header.
        /// </summary>
        public static DependencyProperty ResourceDescriptorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ResourceDescriptor", typeof(WelvaLix.WSTransfer.ResourceDescriptor), typeof(WSRT_Create));
        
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
                
        /// <summary>
        /// When null or empty, OnSequenceComplete falls back to the To header of the incoming
        /// message; any other value must be an absolute URI or the Uri constructor throws.
        /// </summary>
        public static DependencyProperty ResourceUriProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ResourceUri", typeof(string), typeof(WSRT_Create));

        /// <summary>
        /// Resource URI. Format example: http://localhost:8290
        /// </summary>
        [Category("Resource")]
        [Browsable(true)]
        [Description("ResourceUri")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ResourceUri
        {
            get
            {
                return ((string)(base.GetValue(ResourceUriProperty)));
            }
            set
            {
                base.SetValue(ResourceUriProperty, value);
            }
        }

        public static DependencyProperty ResourceKeyProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ResourceKey", typeof(string), typeof(WSRT_Create));

        /// <summary>
        /// Resource Key.
        /// </summary>
        [Category("Resource")]
        [Browsable(true)]
        [Description("ResourceKey")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ResourceKey
        {
            get
            {
                return ((string)(base.GetValue(ResourceKeyProperty)));
            }
            set
            {
                base.SetValue(ResourceKeyProperty, value);
            }
        }

        /// <summary>
        /// ResourceName and ResourceTopic are plain properties, not dependency properties, so they
        /// are not bound like the others; Execute copies them into the descriptor on each run.
        /// </summary>
        private string _ResourceName;

        /// <summary>
        /// Resource Name, written to the resource descriptor.
        /// </summary>
        [Category("Resource")]
        [Browsable(true)]
        [Description("ResourceName")]
        public string ResourceName
        {
            get { return _ResourceName; }
            set { _ResourceName = value; }
        }

        private string _ResourceTopic;

        /// <summary>
        /// Resource Topic, written to the resource descriptor.
        /// </summary>
        [Category("Resource")]
        [Browsable(true)]
        [Description("ResourceTopic")]
        public string ResourceTopic
        {
            get { return _ResourceTopic; }
            set { _ResourceTopic = value; }
        }

        #region Constructors

        /// <summary>
        /// Only assigns the default name; the descriptor is created later in InitializeProperties.
        /// </summary>
        public WSRT_Create()
        {
            InitializeComponent();
        }

        #endregion

	    #region Methods

        /// <summary>
        /// Execute writes into ResourceDescriptor without a null check, so it relies on the
        /// instance created here.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            // Autobinding is called before the descriptor is created, so a descriptor an override
            // assigns is replaced by the next line.
            Autobinding();
            ResourceDescriptor = new ResourceDescriptor();
        }

        /// <summary>
        /// Empty hook for subclasses; nothing in this class gives it a body.
        /// </summary>
        public virtual void Autobinding()
        {
        }

        /// <summary>
        /// CanModifyActivities is raised around the edit and lowered again, so the activity is left
        /// locked against changes to its children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            this.Name = "WSRT_Create";
            this.CanModifyActivities = false;
        }

        /// <summary>
        /// Fills the descriptor and schedules the children; OnSequenceComplete builds the reply once
        /// they have run.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // A typed request that was already bound is used as is; only otherwise is one built
            // from the untyped message.
            if (CreateRequest == null)
            {
                CreateRequest = WelvaLix.WSTransfer.CreateRequest.Create(MessageRequest);
            }

            // Transfer requests are cast to Create to reach their lifetime metadata, so a transfer
            // request of any other type makes the cast throw InvalidCastException.
            if (CreateRequest.IsResourceTransfer)
            {
                ResourceDescriptor.Created = ((Create) CreateRequest).Metadata.Lifetime.TerminateAt.CurrentTime;
                ResourceDescriptor.Expires = ((Create)CreateRequest).Metadata.Lifetime.TerminateAt.TerminationTime;
            }
            else
            {
                // Without transfer metadata the resource is stamped with the local current time
                // and DateTime.MaxValue, a moment that is never passed.
                ResourceDescriptor.Created = DateTime.Now;
                ResourceDescriptor.Expires = DateTime.MaxValue;
            }           

            // Name and topic overwrite the descriptor's values on every run, with null when the
            // properties were left unset.
            ResourceDescriptor.Name = ResourceName;                                
            ResourceDescriptor.Topic = ResourceTopic;

            // The base status is returned unchanged, so the activity stays executing while the
            // scheduled children run.
            return base.Execute(executionContext);
        }

        /// <summary>
        /// Runs when the children have completed: returns an endpoint address that carries the
        /// descriptor as a header.
        /// </summary>
        protected override void OnSequenceComplete(ActivityExecutionContext executionContext)
        {
            base.OnSequenceComplete(executionContext);
            // The descriptor is packed after the children have run, so it carries the values they
            // left.
            List<AddressHeader> headers = new List<AddressHeader>();
            // This name and namespace are the same pair the Delete, Get and Put activities look up
            // with FindHeader, so a client that sends this endpoint reference back hands them the
            // descriptor.
            headers.Add(AddressHeader.CreateAddressHeader("ResourceDescriptor", "http://www.servicebus.example/schemas/sb/2005/06/servicebus", ResourceDescriptor));

            AddressHeaderCollection ahc = new AddressHeaderCollection(headers);

            // OperationContext.Current is only set inside a WCF service call, so the fallback to
            // the To header needs the workflow to run within one.
            Uri uri = string.IsNullOrEmpty(ResourceUri) ? OperationContext.Current.IncomingMessageHeaders.To : new Uri(ResourceUri);

            // The null argument leaves the address without an identity; the descriptor header is
            // the only thing attached.
            EndpointAddress endpointResourceAddress = new EndpointAddress(
                uri,
                null, ahc);

            CreateResponse = new CreateResponse(
                 CreateRequest.IsResourceTransfer, endpointResourceAddress);
            
            // The untyped reply is produced only when the request came in untyped; a caller that
            // bound CreateRequest reads CreateResponse instead.
            if (MessageRequest != null)
            {
                MessageResponse = CreateResponse.CreateMessage();
            }
        }

        #endregion
    }
}
