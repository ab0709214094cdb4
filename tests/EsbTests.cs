using System;
using System.IO;
using System.Linq;
using System.ServiceModel.Channels;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Xml;
using MediatorActivityLibrary;
using WelvaLix.ESB;
using WelvaLix.WSTransferActivity;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>A Mediator holding one XslProcessor, bound as the workflows bind them.</summary>
    public class MediationWorkflow : SequentialWorkflowActivity
    {
        public Message Input;
        public Message Output;
        public string Result = "from the workflow";
        public readonly Mediator Mediator = new Mediator() { Name = "Mediator", MediatorMode = MediatorMode.Both };
        public readonly XslProcessor Processor = new XslProcessor() { Name = "Processor" };

        public MediationWorkflow()
        {
            Name = "MediationWorkflow";
            // The name "MediationWorkflow" is found by searching the root's tree, so it depends on
            // the Name set above; through it the Mediator's message properties read and write the
            // workflow's Input and Output fields.
            Mediator.SetBinding(Mediator.MessageInputProperty, new ActivityBind() { Name = "MediationWorkflow", Path = "Input" });
            Mediator.SetBinding(Mediator.MessageOutputProperty, new ActivityBind() { Name = "MediationWorkflow", Path = "Output" });
            // "/Parent" resolves at run time to the Processor's parent, which is the Mediator once
            // it is added below, so the Processor reads and writes the Mediator's MessageInput and
            // MessageOutput.
            Processor.SetBinding(XslProcessor.MessageInputProperty, new ActivityBind() { Name = "/Parent", Path = "MessageInput" });
            Processor.SetBinding(XslProcessor.MessageOutputProperty, new ActivityBind() { Name = "/Parent", Path = "MessageOutput" });
            // The stylesheet parameter "result" reads the workflow's Result field when the
            // instance runs, which is how Parameter.xslt prints "from the workflow".
            WorkflowParameterBinding result = new WorkflowParameterBinding() { ParameterName = "result" };
            result.SetBinding(WorkflowParameterBinding.ValueProperty, new ActivityBind() { Name = "MediationWorkflow", Path = "Result" });
            Processor.Parameters.Add(result);
            Mediator.Activities.Add(Processor);
            Activities.Add(Mediator);
        }
    }

    public class EsbTests
    {
        const string Ping3 = "http://tempuri.org/ITest/Ping3";
        static readonly string workflow6 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Workflow6.xslt");

        static string TempFile(string name, string text)
        {
            // A new folder for each call keeps the files of different tests and runs apart, and
            // the full path of the written file is returned.
            string folder = Path.Combine(Path.GetTempPath(), "esb-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
        }

        [Fact]
        public void MediatorsFile_ListsTheMediatorsOfAnAction()
        {
            MediatorElementCollection input = ServiceMediatorsSection.GetInputMediators(workflow6, Ping3);
            Assert.Equal("im1", input[0].Name);
            Assert.Equal("Identity.xslt", input[0].Xslt);
            Assert.Equal("/*", input[0].Xpath);
            Assert.Equal("om1", Assert.Single(ServiceMediatorsSection.GetOutputMediators(workflow6, Ping3).Cast<MediatorElement>()).Name);
            // An action the file does not list and a file that does not exist both give null
            // rather than an empty collection.
            Assert.Null(ServiceMediatorsSection.GetInputMediators(workflow6, "urn:test/Unlisted"));
            Assert.Null(ServiceMediatorsSection.GetOutputMediators("/no/such/file.xslt", Ping3));
        }

        [Fact]
        public void ConfigHelper_ReadsAppSettingsOrAnswersNull()
        {
            string config = TempFile("Echo.config", "<configuration><appSettings><add key='vs.baseAddresses' value='net.tcp://localhost:9300/Echo' /></appSettings></configuration>");
            Assert.Equal("net.tcp://localhost:9300/Echo", ConfigHelper.AppSettings(config)["vs.baseAddresses"].Value);
            Assert.Null(ConfigHelper.AppSettings(string.Empty));
            Assert.Null(ConfigHelper.AppSettings("/no/such/file.config"));
        }

        /// <summary>Runs the mediation over a request whose body is &lt;Echo&gt;&lt;Text&gt;hi&lt;/Text&gt;&lt;/Echo&gt;.</summary>
        static string Mediate(string mediatorName, int mediatorIndex)
        {
            string file = TempFile("Mediators.xslt",
                "<configuration><configSections><section name='serviceMediators' type='WelvaLix.ESB.ServiceMediatorsSection, WelvaLix.ESB' /></configSections>" +
                "<serviceMediators><output>" +
                "<add action='urn:test/Echo' name='withParameter' xslt='Parameter.xslt' />" +
                "<add action='urn:test/Echo' name='selected' xpath='/*/*' xslt='Selected.xslt' />" +
                "</output></serviceMediators></configuration>");
            const string stylesheet = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:param name='result' />{0}</xsl:stylesheet>";
            // The stylesheets are written beside the mediators file, which names them without a
            // folder, and both declare the parameter result.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), "Parameter.xslt"), string.Format(stylesheet, "<xsl:template match='/'><P><xsl:value-of select='$result' /></P></xsl:template>"));
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), "Selected.xslt"), string.Format(stylesheet, "<xsl:template match='/'><S><xsl:value-of select='name(/*)' /></S></xsl:template>"));

            WorkflowInstance instance = new WorkflowRuntime().CreateWorkflow(typeof(MediationWorkflow));
            // The definition is the workflow object itself, so the fields set on it below reach
            // the running instance; Start must finish before the asserts read Output.
            MediationWorkflow workflow = (MediationWorkflow)instance.GetWorkflowDefinition();
            workflow.Input = Message.CreateMessage(MessageVersion.Default, "urn:test/Echo", XmlReader.Create(new StringReader("<Echo><Text>hi</Text></Echo>")));
            workflow.Mediator.Mediators = ServiceMediatorsSection.GetOutputMediators(file, "urn:test/Echo");
            workflow.Processor.MediatorName = mediatorName;
            workflow.Processor.MediatorIndex = mediatorIndex;
            instance.Start();
            Assert.Equal("urn:test/Echo", workflow.Output.Headers.Action);
            return Call.Body(workflow.Output).OuterXml;
        }

        [Fact]
        public void XslProcessor_ChoosesTheMediatorByNameElseByIndex()
        {
            Assert.Equal("<P>from the workflow</P>", Mediate("withParameter", 1));
            Assert.Equal("<S>Text</S>", Mediate(null, 1));
        }

        [Fact]
        public void DesignerTheme_SetsArrowConnectors()
        {
            // The designer is only constructed, so this line checks only that its constructor does
            // not throw.
            new WSRTActivityDesigner();
            Assert.Equal(System.Workflow.ComponentModel.Design.LineAnchor.ArrowAnchor, new WSRTActivityTheme(new System.Workflow.ComponentModel.Design.WorkflowTheme()).ConnectorEndCap);
        }
    }
}
