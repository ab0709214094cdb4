/*
 * Hosts a workflow service built around one ProcessMessage receive. That receive binds the
 * incoming message to _message and returns _returnValue as the reply. Inside it, a rule-set policy
 * runs first. An if-else then runs the first branch whose named rule condition holds: a resource
 * create, a Ping3 path that calls a downstream service and builds a fixed reply, a path that
 * starts BusinessWorkflow1 and runs a mediator, a metadata activity, or a final unconditioned
 * branch. InMessage, OutMessage2, BeforeDispatcher and MexMessage are attached as callbacks by
 * InitializeComponent.
 */
namespace WorkflowLibrary1
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using System.Xml;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using WelvaLix.ESB;
    using WelvaLix.WSTransfer;

    #region Activity 1
    [WorkflowMarkupSourceAttribute("C:\\Projects\\Prototypes\\VirtualService\\Test\\WorkflowLibrary1\\Workflow6.xoml", "F52B819F9C5640E2748ECD4F677A6A40")]
    public class Workflow6 : global::System.Workflow.Activities.SequentialWorkflowActivity
    {
        /// <summary>
        /// Child of MediatorXYZ, with MediatorName om3 at index 0. Its Mediators, MessageInput and
        /// MessageOutput are bound to the parent's same-named properties through "/Parent". Its
        /// "result" parameter is bound to the parent's MessageInput.Headers.Action.
        /// </summary>
        private MediatorActivityLibrary.XslProcessor XslProcessor1;
        private System.Workflow.ComponentModel.FaultHandlersActivity faultHandlersActivity3;
        /// <summary>
        /// Child of Create; sends ITest.Ping with a fixed value over the Ping endpoint.
        /// </summary>
        private System.Workflow.Activities.SendActivity Dispatcher_ITest;
        private System.Workflow.ComponentModel.ThrowActivity Error;
        /// <summary>
        /// Reads its request from _message and writes its response to _returnValue; MexMessage
        /// handles its Invoking event.
        /// </summary>
        private WelvaLix.WSTransferActivity.WSRT_Mex Mex;
        /// <summary>
        /// Runs in mode Both, with MessageInput bound to _message and MessageOutput to
        /// _returnValue. XslProcessor1 reaches the request and the reply through these bindings.
        /// </summary>
        private MediatorActivityLibrary.Mediator MediatorXYZ;
        private System.Workflow.Activities.InvokeWorkflowActivity DoMyBusiness;
        private System.Workflow.Activities.CodeActivity TransformerOut;
        /// <summary>
        /// Sends ITest3.Ping3 with text Hello World over the dada2 endpoint, between TransformerIn
        /// and TransformerOut.
        /// </summary>
        private System.Workflow.Activities.SendActivity Dispatcher_ITest3;
        private System.Workflow.Activities.CodeActivity TransformerIn;
        /// <summary>
        /// Request is bound to _message and response to _returnValue.
        /// </summary>
        private WelvaLix.WSTransferActivity.WSRT_Create Create;
        private System.Workflow.Activities.IfElseBranchActivity Unsupported;
        private System.Workflow.Activities.IfElseBranchActivity OperationMEX;
        private System.Workflow.Activities.IfElseBranchActivity OperationXYZ;
        private System.Workflow.Activities.IfElseBranchActivity OperationPing3;
        private System.Workflow.Activities.IfElseBranchActivity OperationCreate;
        /// <summary>
        /// Branches are tested in the order Create, Ping3, XYZ, MEX, using the rule conditions
        /// Create, Ping, Test and Mex. The first true one runs, and Unsupported, which has no
        /// condition, runs when none match.
        /// </summary>
        private System.Workflow.Activities.IfElseActivity Operations;
        /// <summary>
        /// Runs rule set Rule Set1 inside the same receive, ahead of Operations, so its rules act
        /// before any branch condition is evaluated.
        /// </summary>
        private System.Workflow.Activities.PolicyActivity Policy;
        private System.Workflow.ComponentModel.FaultHandlersActivity faultHandlersActivity2;
        /// <summary>
        /// CanCreateInstance lets an IGenericContract.ProcessMessage call start the workflow.
        /// Parameter message fills _message, and (ReturnValue) is taken from _returnValue as the
        /// reply.
        /// </summary>
        private System.Workflow.Activities.ReceiveActivity receiveActivity2;

        #region Public fields

        /// <summary>
        /// Request from receiveActivity2, fed to Create, Mex and MediatorXYZ.
        /// </summary>
        public Message _message = null;
        /// <summary>
        /// Reply of receiveActivity2, set by whichever branch ran.
        /// </summary>
        public Message _returnValue = null;

        #endregion

        #region Workflow methods

        /// <summary>
        /// ExecuteCode of TransformerIn and only logs. Inside a service call, it uses the Xslt
        /// setting of the host's ServiceConfigDataService extension as a file and lists the input
        /// mediators defined for the incoming action.
        /// </summary>
        private void InMessage(object sender, EventArgs e)
        {
            // get the current service config data from the host extension
            Console.WriteLine("\n[{0}] **** ProcessMessage - mediation IN ****", WorkflowInstanceId);
            Console.WriteLine("\n" + _message);

            // OperationContext.Current is null outside a service call, so the lookup is skipped.
            if (OperationContext.Current != null)
            {
                ServiceConfigDataService sd = OperationContext.Current.Host.Extensions.Find<ServiceConfigDataService>();

                string file = sd.ServiceConfigData.Xslt;
                MediatorElementCollection mediators = ServiceMediatorsSection.GetInputMediators(file, OperationContext.Current.IncomingMessageHeaders.Action);

                if (mediators != null)
                {
                    for (int i = 0; i < mediators.Count; i++)
                    {
                        Console.WriteLine("\n input mediator '{0}': xpath={1}, xslt={2}", mediators[i].Name, mediators[i].Xpath, mediators[i].Xslt);
                    }
                }
            }
        }

        /// <summary>
        /// BeforeSend handler shared by both send activities; sender is the SendActivity about to
        /// send.
        /// </summary>
        private void BeforeDispatcher(object sender, SendActivityEventArgs e)
        {
            Console.WriteLine("\n BeforeDispatcher '{0}'", (sender as Activity).Name);
        }

        private void OutMessage(object sender, EventArgs e)
        {
            List<AddressHeader> headers = new List<AddressHeader>();
            headers.Add(AddressHeader.CreateAddressHeader("ResourceDescriptor", "http://www.welvalix.net/schemas/sb/2005/06/servicebus", new WelvaLix.WSTransfer.ResourceDescriptor()));

            AddressHeaderCollection ac = new AddressHeaderCollection(headers);

            Uri to = OperationContext.Current.IncomingMessageHeaders.To;
            EndpointAddress ea = new EndpointAddress(to, null, ac);

            MemoryStream stream = new MemoryStream();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            XmlWriter writer = XmlWriter.Create(stream, settings);
                ea.WriteTo(AddressingVersion.WSAddressing10, writer, "ResourceCreated", "http://schemas.xmlsoap.org/ws/2004/09/transfer");
            writer.Flush();

            stream.Position = 0;

            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max);
            _returnValue = Message.CreateMessage(MessageVersion.Default,
                "http://schemas.xmlsoap.org/ws/2004/09/transfer/CreateResponse", reader);


            MessageHeader header = MessageHeader.CreateHeader("ResourceTransfer", "http://schemas.xmlsoap.org/ws/2006/08/resourceTransfer", null);
            _returnValue.Headers.Add(header);

        }

        private void UnTypedMessage(object sender, EventArgs e)
        {
            Console.WriteLine("\nAction = {0}\n", _message.Headers.Action);
        }

        /// <summary>
        /// ExecuteCode of TransformerOut, last Ping3 step. It logs output mediators the way
        /// InMessage logs input ones, then sets _returnValue to a Ping3Response whose Ping3Result
        /// is a fixed string.
        /// </summary>
        private void OutMessage2(object sender, EventArgs e)
        {
            Console.WriteLine("\n **** ProcessMessage - mediation OUT ****");
            if (OperationContext.Current != null)
            {
                // get the current service config data from the host extension
                ServiceConfigDataService sd = OperationContext.Current.Host.Extensions.Find<ServiceConfigDataService>();

                string file = sd.ServiceConfigData.Xslt;
                MediatorElementCollection mediators = ServiceMediatorsSection.GetOutputMediators(file, OperationContext.Current.IncomingMessageHeaders.Action);

                if (mediators != null)
                {
                    for (int i = 0; i < mediators.Count; i++)
                    {
                        Console.WriteLine("\n output mediator '{0}': xpath={1}, xslt={2}", mediators[i].Name, mediators[i].Xpath, mediators[i].Xslt);
                    }
                }
            }

            MemoryStream stream = new MemoryStream();

            XmlWriterSettings settings = new XmlWriterSettings();
            // Fragment conformance lets the writer emit a lone element with no document wrapper.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            XmlWriter writer = XmlWriter.Create(stream, settings);
            writer.WriteStartElement("Ping3Response", "http://tempuri.org/");
            writer.WriteElementString("Ping3Result", "111111111111111111111111111111");
            writer.WriteEndElement();
            // Flush moves the buffered XML into the stream; without it the reader could see a
            // partial body.
            writer.Flush();

            // Rewind so reading starts at the first written byte.
            stream.Position = 0;

            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max);
            _returnValue = Message.CreateMessage(MessageVersion.Default,
                "http://tempuri.org/ITest/Ping3Response", reader);

        }

        private void MexMessage(object sender, EventArgs e)
        {
            Console.WriteLine(" +++ Generating mex document +++");
        }

        #endregion

        #region test for mediator activity

        private void Execute_Mediator(object sender, EventArgs e)
        {
            MemoryStream stream = new MemoryStream();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            XmlWriter writer = XmlWriter.Create(stream, settings);
            writer.WriteStartElement("Ping3Response", "http://tempuri.org/");
            writer.WriteElementString("Ping3Result", "Hello World");
            writer.WriteEndElement();
            writer.Flush();

            stream.Position = 0;

            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max);
            _returnValue = Message.CreateMessage(MessageVersion.Default,
                "http://tempuri.org/ITest3/Ping3Response", reader);

            Console.WriteLine(_returnValue);
        }
        #endregion

        public Workflow6()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CanModifyActivities must be true while children, bindings and conditions are added, and
        /// it is reset to false to lock the tree. Binds named Workflow6 target this class's fields.
        /// The service attributes set ConfigurationName and turn off mustUnderstand validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.ChannelToken channeltoken1 = new System.Workflow.Activities.ChannelToken();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo1 = new System.Workflow.Activities.TypedOperationInfo();
            System.Workflow.ComponentModel.ActivityBind activitybind5 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind6 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind7 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind8 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.Activities.ChannelToken channeltoken2 = new System.Workflow.Activities.ChannelToken();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding3 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo2 = new System.Workflow.Activities.TypedOperationInfo();
            System.Workflow.ComponentModel.ActivityBind activitybind9 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.ActivityBind activitybind10 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.Activities.Rules.RuleConditionReference ruleconditionreference1 = new System.Workflow.Activities.Rules.RuleConditionReference();
            System.Workflow.Activities.Rules.RuleConditionReference ruleconditionreference2 = new System.Workflow.Activities.Rules.RuleConditionReference();
            System.Workflow.Activities.Rules.RuleConditionReference ruleconditionreference3 = new System.Workflow.Activities.Rules.RuleConditionReference();
            System.Workflow.Activities.Rules.RuleConditionReference ruleconditionreference4 = new System.Workflow.Activities.Rules.RuleConditionReference();
            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();
            System.Workflow.ComponentModel.ActivityBind activitybind11 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding4 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.ComponentModel.ActivityBind activitybind12 = new System.Workflow.ComponentModel.ActivityBind();
            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding5 = new System.Workflow.ComponentModel.WorkflowParameterBinding();
            System.Workflow.Activities.TypedOperationInfo typedoperationinfo3 = new System.Workflow.Activities.TypedOperationInfo();
            System.Workflow.Activities.WorkflowServiceAttributes workflowserviceattributes1 = new System.Workflow.Activities.WorkflowServiceAttributes();
            this.XslProcessor1 = new MediatorActivityLibrary.XslProcessor();
            this.faultHandlersActivity3 = new System.Workflow.ComponentModel.FaultHandlersActivity();
            this.Dispatcher_ITest = new System.Workflow.Activities.SendActivity();
            this.Error = new System.Workflow.ComponentModel.ThrowActivity();
            this.Mex = new WelvaLix.WSTransferActivity.WSRT_Mex();
            this.MediatorXYZ = new MediatorActivityLibrary.Mediator();
            this.DoMyBusiness = new System.Workflow.Activities.InvokeWorkflowActivity();
            this.TransformerOut = new System.Workflow.Activities.CodeActivity();
            this.Dispatcher_ITest3 = new System.Workflow.Activities.SendActivity();
            this.TransformerIn = new System.Workflow.Activities.CodeActivity();
            this.Create = new WelvaLix.WSTransferActivity.WSRT_Create();
            this.Unsupported = new System.Workflow.Activities.IfElseBranchActivity();
            this.OperationMEX = new System.Workflow.Activities.IfElseBranchActivity();
            this.OperationXYZ = new System.Workflow.Activities.IfElseBranchActivity();
            this.OperationPing3 = new System.Workflow.Activities.IfElseBranchActivity();
            this.OperationCreate = new System.Workflow.Activities.IfElseBranchActivity();
            this.Operations = new System.Workflow.Activities.IfElseActivity();
            this.Policy = new System.Workflow.Activities.PolicyActivity();
            this.faultHandlersActivity2 = new System.Workflow.ComponentModel.FaultHandlersActivity();
            this.receiveActivity2 = new System.Workflow.Activities.ReceiveActivity();
            // 
            // activitybind1
            // 
            activitybind1.Name = "/Parent";
            activitybind1.Path = "Mediators";
            // 
            // activitybind2
            // 
            activitybind2.Name = "/Parent";
            activitybind2.Path = "MessageInput";
            // 
            // activitybind3
            // 
            activitybind3.Name = "/Parent";
            activitybind3.Path = "MessageOutput";
            // 
            // XslProcessor1
            // 
            this.XslProcessor1.MediatorIndex = 0;
            this.XslProcessor1.MediatorName = "om3";
            this.XslProcessor1.Name = "XslProcessor1";
            activitybind4.Name = "/Parent";
            activitybind4.Path = "MessageInput.Headers.Action";
            workflowparameterbinding1.ParameterName = "result";
            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));
            this.XslProcessor1.Parameters.Add(workflowparameterbinding1);
            this.XslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MediatorsProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));
            this.XslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MessageInputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));
            this.XslProcessor1.SetBinding(MediatorActivityLibrary.XslProcessor.MessageOutputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));
            // 
            // faultHandlersActivity3
            // 
            this.faultHandlersActivity3.Name = "faultHandlersActivity3";
            // 
            // channeltoken1
            // 
            channeltoken1.EndpointName = "Ping";
            channeltoken1.Name = "test";
            channeltoken1.OwnerActivityName = "Workflow6";
            // 
            // Dispatcher_ITest
            // 
            this.Dispatcher_ITest.ChannelToken = channeltoken1;
            this.Dispatcher_ITest.Name = "Dispatcher_ITest";
            workflowparameterbinding2.ParameterName = "value";
            workflowparameterbinding2.Value = 123450101;
            this.Dispatcher_ITest.ParameterBindings.Add(workflowparameterbinding2);
            typedoperationinfo1.ContractType = typeof(Contract.ITest);
            typedoperationinfo1.Name = "Ping";
            this.Dispatcher_ITest.ServiceOperationInfo = typedoperationinfo1;
            this.Dispatcher_ITest.BeforeSend += new System.EventHandler<System.Workflow.Activities.SendActivityEventArgs>(this.BeforeDispatcher);
            // 
            // Error
            // 
            this.Error.Name = "Error";
            // 
            // activitybind5
            // 
            activitybind5.Name = "Workflow6";
            activitybind5.Path = "_message";
            // 
            // activitybind6
            // 
            activitybind6.Name = "Workflow6";
            activitybind6.Path = "_returnValue";
            // 
            // Mex
            // 
            this.Mex.Name = "Mex";
            this.Mex.Wsdl = null;
            this.Mex.Invoking += new System.EventHandler(this.MexMessage);
            this.Mex.SetBinding(WelvaLix.WSTransferActivity.WSRT_Mex.MessageRequestProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind5)));
            this.Mex.SetBinding(WelvaLix.WSTransferActivity.WSRT_Mex.MessageResponseProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind6)));
            // 
            // activitybind7
            // 
            activitybind7.Name = "Workflow6";
            activitybind7.Path = "_message";
            // 
            // activitybind8
            // 
            activitybind8.Name = "Workflow6";
            activitybind8.Path = "_returnValue";
            // 
            // MediatorXYZ
            // 
            this.MediatorXYZ.Activities.Add(this.XslProcessor1);
            this.MediatorXYZ.MediatorMode = WelvaLix.ESB.MediatorMode.Both;
            this.MediatorXYZ.Mediators = null;
            this.MediatorXYZ.Name = "MediatorXYZ";
            this.MediatorXYZ.SetBinding(MediatorActivityLibrary.Mediator.MessageInputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind7)));
            this.MediatorXYZ.SetBinding(MediatorActivityLibrary.Mediator.MessageOutputProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind8)));
            // 
            // DoMyBusiness
            // 
            this.DoMyBusiness.Name = "DoMyBusiness";
            this.DoMyBusiness.TargetWorkflow = typeof(WorkflowLibrary1.BusinessWorkflow1);
            // 
            // TransformerOut
            // 
            this.TransformerOut.Name = "TransformerOut";
            this.TransformerOut.ExecuteCode += new System.EventHandler(this.OutMessage2);
            // 
            // channeltoken2
            // 
            channeltoken2.EndpointName = "dada2";
            channeltoken2.Name = "test";
            channeltoken2.OwnerActivityName = "Workflow6";
            // 
            // Dispatcher_ITest3
            // 
            this.Dispatcher_ITest3.ChannelToken = channeltoken2;
            this.Dispatcher_ITest3.Name = "Dispatcher_ITest3";
            workflowparameterbinding3.ParameterName = "text";
            workflowparameterbinding3.Value = "Hello World";
            this.Dispatcher_ITest3.ParameterBindings.Add(workflowparameterbinding3);
            typedoperationinfo2.ContractType = typeof(Contract.ITest3);
            typedoperationinfo2.Name = "Ping3";
            this.Dispatcher_ITest3.ServiceOperationInfo = typedoperationinfo2;
            this.Dispatcher_ITest3.BeforeSend += new System.EventHandler<System.Workflow.Activities.SendActivityEventArgs>(this.BeforeDispatcher);
            // 
            // TransformerIn
            // 
            this.TransformerIn.Name = "TransformerIn";
            this.TransformerIn.ExecuteCode += new System.EventHandler(this.InMessage);
            // 
            // activitybind9
            // 
            activitybind9.Name = "Workflow6";
            activitybind9.Path = "_returnValue";
            // 
            // activitybind10
            // 
            activitybind10.Name = "Workflow6";
            activitybind10.Path = "_message";
            // 
            // Create
            // 
            this.Create.Activities.Add(this.Dispatcher_ITest);
            this.Create.Activities.Add(this.faultHandlersActivity3);
            this.Create.CreateRequest = null;
            this.Create.CreateResponse = null;
            this.Create.Name = "Create";
            this.Create.ResourceDescriptor = null;
            this.Create.ResourceKey = null;
            this.Create.ResourceName = null;
            this.Create.ResourceTopic = null;
            this.Create.ResourceUri = null;
            this.Create.SetBinding(WelvaLix.WSTransferActivity.WSRT_Create.MessageResponseProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind9)));
            this.Create.SetBinding(WelvaLix.WSTransferActivity.WSRT_Create.MessageRequestProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind10)));
            // 
            // Unsupported
            // 
            this.Unsupported.Activities.Add(this.Error);
            this.Unsupported.Name = "Unsupported";
            // 
            // OperationMEX
            // 
            this.OperationMEX.Activities.Add(this.Mex);
            ruleconditionreference1.ConditionName = "Mex";
            this.OperationMEX.Condition = ruleconditionreference1;
            this.OperationMEX.Name = "OperationMEX";
            // 
            // OperationXYZ
            // 
            this.OperationXYZ.Activities.Add(this.DoMyBusiness);
            this.OperationXYZ.Activities.Add(this.MediatorXYZ);
            ruleconditionreference2.ConditionName = "Test";
            this.OperationXYZ.Condition = ruleconditionreference2;
            this.OperationXYZ.Name = "OperationXYZ";
            // 
            // OperationPing3
            // 
            this.OperationPing3.Activities.Add(this.TransformerIn);
            this.OperationPing3.Activities.Add(this.Dispatcher_ITest3);
            this.OperationPing3.Activities.Add(this.TransformerOut);
            ruleconditionreference3.ConditionName = "Ping";
            this.OperationPing3.Condition = ruleconditionreference3;
            this.OperationPing3.Name = "OperationPing3";
            // 
            // OperationCreate
            // 
            this.OperationCreate.Activities.Add(this.Create);
            ruleconditionreference4.ConditionName = "Create";
            this.OperationCreate.Condition = ruleconditionreference4;
            this.OperationCreate.Name = "OperationCreate";
            // 
            // Operations
            // 
            this.Operations.Activities.Add(this.OperationCreate);
            this.Operations.Activities.Add(this.OperationPing3);
            this.Operations.Activities.Add(this.OperationXYZ);
            this.Operations.Activities.Add(this.OperationMEX);
            this.Operations.Activities.Add(this.Unsupported);
            this.Operations.Name = "Operations";
            // 
            // Policy
            // 
            this.Policy.Name = "Policy";
            rulesetreference1.RuleSetName = "Rule Set1";
            this.Policy.RuleSetReference = rulesetreference1;
            // 
            // faultHandlersActivity2
            // 
            this.faultHandlersActivity2.Name = "faultHandlersActivity2";
            // 
            // activitybind11
            // 
            activitybind11.Name = "Workflow6";
            activitybind11.Path = "_returnValue";
            // 
            // activitybind12
            // 
            activitybind12.Name = "Workflow6";
            activitybind12.Path = "_message";
            // 
            // workflowparameterbinding4
            // 
            workflowparameterbinding4.ParameterName = "(ReturnValue)";
            workflowparameterbinding4.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind11)));
            // 
            // workflowparameterbinding5
            // 
            workflowparameterbinding5.ParameterName = "message";
            workflowparameterbinding5.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind12)));
            // 
            // typedoperationinfo3
            // 
            typedoperationinfo3.ContractType = typeof(Contract.IGenericContract);
            typedoperationinfo3.Name = "ProcessMessage";
            // 
            // receiveActivity2
            // 
            this.receiveActivity2.Activities.Add(this.Policy);
            this.receiveActivity2.Activities.Add(this.Operations);
            this.receiveActivity2.CanCreateInstance = true;
            this.receiveActivity2.Name = "receiveActivity2";
            this.receiveActivity2.ParameterBindings.Add(workflowparameterbinding4);
            this.receiveActivity2.ParameterBindings.Add(workflowparameterbinding5);
            this.receiveActivity2.ServiceOperationInfo = typedoperationinfo3;
            // 
            // workflowserviceattributes1
            // 
            workflowserviceattributes1.ConfigurationName = "WorkflowLibrary1.Workflow6";
            workflowserviceattributes1.Name = "Workflow6";
            workflowserviceattributes1.ValidateMustUnderstand = false;
            // 
            // Workflow6
            // 
            this.Activities.Add(this.receiveActivity2);
            this.Activities.Add(this.faultHandlersActivity2);
            this.Name = "Workflow6";
            this.SetValue(System.Workflow.Activities.ReceiveActivity.WorkflowServiceAttributesProperty, workflowserviceattributes1);
            this.CanModifyActivities = false;

        }

        #endregion
    }
}
