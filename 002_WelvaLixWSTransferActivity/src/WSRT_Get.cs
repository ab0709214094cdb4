/*
 * Implements a workflow activity for a WS-Transfer Get request. It obtains a typed GetRequest,
 * checks transfer requests against the configured dialects and expression limit, loads the
 * resource descriptor from the incoming headers and seeds the Results list before scheduling its
 * child activities. Children can read the descriptor and add to or change Results. Once all of
 * them have finished, OnSequenceComplete wraps Results into the reply, returning the whole result
 * set for transfer requests and only the first entry's value otherwise. Results and the blank
 * descriptor come from InitializeProperties, which must have run before Execute appends to the
 * list.
 */
#pragma warning disable 1591

namespace WelvaLix.WSTransferActivity
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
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
    /// Represents the Get operation of the apliccation service using the WSTransfer specification.
    /// This operation allows to the client acquire the representation of a resource with or without specifying the 
    /// id of a resource using expressions. 
    /// </summary>
    public class WSRT_Get : SequenceActivity
    {
        /// <summary>
        /// Used to build GetRequest when none is bound and to decide whether an untyped reply is
        /// produced.
        /// </summary>
        public static DependencyProperty MessageRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageRequest", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Get));
        
        /// <summary>
        /// Represents the Request Message, No aplicable when uses Expressions.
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

        public static DependencyProperty MessageResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MessageResponse", typeof(System.ServiceModel.Channels.Message), typeof(WSRT_Get));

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
        /// When bound, this takes precedence and MessageRequest is not parsed.
        /// </summary>
        public static DependencyProperty GetRequestProperty = System.Workflow.ComponentModel.DependencyProperty.Register("GetRequest", typeof(WelvaLix.WSTransfer.GetRequest), typeof(WSRT_Get));
        
        /// <summary>
        /// Get Request Message, No aplicable when uses Expressions.
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("GetRequest")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.GetRequest GetRequest
        {
            get
            {
                return ((WelvaLix.WSTransfer.GetRequest)(base.GetValue(GetRequestProperty)));
            }
            set
            {
                base.SetValue(GetRequestProperty, value);
            }
        }

        public static DependencyProperty GetResponseProperty = System.Workflow.ComponentModel.DependencyProperty.Register("GetResponse", typeof(WelvaLix.WSTransfer.GetResponse), typeof(WSRT_Get));
        
        /// <summary>
        /// Get Response Message.
        /// </summary>
        [Category("Message")]
        [Browsable(true)]
        [Description("GetResponse")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public WelvaLix.WSTransfer.GetResponse GetResponse
        {
            get
            {
                return ((WelvaLix.WSTransfer.GetResponse)(base.GetValue(GetResponseProperty)));
            }
            set
            {
                base.SetValue(GetResponseProperty, value);
            }
        }

        /// <summary>
        /// Holds the blank instance from InitializeProperties unless Execute finds a descriptor
        /// header in the incoming message.
        /// </summary>
        public static DependencyProperty ResourceDescriptorProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ResourceDescriptor", typeof(WelvaLix.WSTransfer.ResourceDescriptor), typeof(WSRT_Get));
        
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
        /// Created empty in InitializeProperties, appended to in Execute and read back in
        /// OnSequenceComplete, so whatever the children add or remove in between shapes the reply.
        /// </summary>
        public static DependencyProperty ResultsProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Results", typeof(List<WelvaLix.WSTransfer.Result>), typeof(WSRT_Get));

        /// <summary>
        /// List of the Results (Resources)
        /// </summary>
        [Category("Resource")]
        [Browsable(true)]
        [Description("List of the Results (Resources)")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public List<WelvaLix.WSTransfer.Result> Results
        {
            get
            {
                return ((List<WelvaLix.WSTransfer.Result>)(base.GetValue(ResultsProperty)));
            }
            set
            {
                base.SetValue(ResultsProperty, value);
            }
        }

        #region Constructors

        public WSRT_Get()
        {
            InitializeComponent();
        }

        #endregion

	    #region Methods

        /// <summary>
        /// Execute appends to Results and may keep the blank descriptor, so both need to exist
        /// before it runs.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            ResourceDescriptor = new ResourceDescriptor();
            Results = new List<WelvaLix.WSTransfer.Result>();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "WSRT_Get";
        }

        /// <summary>
        /// Plain, unbound settings passed only to the validation of transfer requests; an unset
        /// list stays null and an unset limit is zero, and both are passed on as they are.
        /// </summary>
        private List<string> _SupportedDialects;

        public List<string> SupportedDialects
        {
            get { return _SupportedDialects; }
            set { _SupportedDialects = value; }
        }

        private uint _ExpressionsLimit;

        public uint ExpressionsLimit
        {
            get { return _ExpressionsLimit; }
            set { _ExpressionsLimit = value; }
        }

        /// <summary>
        /// Builds the typed request if none was bound, checks transfer requests, reads the
        /// descriptor header and schedules the children; OnSequenceComplete shapes the reply.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // A bound GetRequest takes precedence; otherwise one is built from the untyped
            // message.
            if (GetRequest == null)
            {
                GetRequest = WelvaLix.WSTransfer.GetRequest.Create(MessageRequest);
            }
             
            // Only transfer requests are validated, after a cast to Get that throws
            // InvalidCastException for a transfer request of another type; the two Validate
            // overloads are chosen by argument type, the list for dialects and the uint for the
            // limit.
            if (GetRequest.IsResourceTransfer)
            {
                ((Get)GetRequest).Validate(SupportedDialects);
                ((Get)GetRequest).Validate(ExpressionsLimit);
            }

            // Same header name and namespace as the Create activity attaches; an index of -1 means
            // the header is missing and the blank descriptor stays.
            int index = OperationContext.Current.IncomingMessageHeaders.FindHeader("ResourceDescriptor", "http://www.servicebus.example/schemas/sb/2005/06/servicebus");
            if (index >= 0)
            {
                ResourceDescriptor = OperationContext.Current.IncomingMessageHeaders.GetHeader<WelvaLix.WSTransfer.ResourceDescriptor>(index);
            }
                        
            // Appended rather than assigned, so entries already in the list stay ahead of these;
            // one entry uses the string constructor of Result and the other a freshly generated
            // Guid.
            Results.Add(new Result("123455555555555"));
            Results.Add(new Result(Guid.NewGuid()));

            // Returning the base status keeps the activity executing until its children close.
            return base.Execute(executionContext);
        }

        /// <summary>
        /// Runs when the children have completed, so the reply carries the results they left.
        /// </summary>
        protected override void OnSequenceComplete(ActivityExecutionContext executionContext)
        {
            base.OnSequenceComplete(executionContext);
            // Built only now, after every child has closed, from the current Results.
            GetResult getResult = new GetResult(Results);
            // The request's transfer flag is passed to the response and also chooses, on the next
            // line, what Resource holds.
            GetResponse = new GetResponse(GetRequest.IsResourceTransfer);                
            // Execute added two entries to Results, so Results[0] exists unless a child replaced
            // or emptied the list.
            GetResponse.Resource = GetRequest.IsResourceTransfer ? getResult : getResult.Results[0].Value;
            
            // Only an untyped request yields an untyped reply; typed callers read GetResponse.
            if (MessageRequest != null)
            {                                
                MessageResponse = GetResponse.CreateMessage();
            }
        }

        #endregion
    }
}
