/*
 * Supplies the workflow designer appearance for the WSRT_Mex activity. The designer reuses
 * sequence-style layout unchanged. The attached theme, which the designer framework builds from a
 * WorkflowTheme, draws shapes without shadows, with solid borders, arrow-ended connectors and a
 * vertical two-tone background gradient.
 */
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;


namespace WelvaLix.WSTransferActivity
{
    [ActivityDesignerTheme(typeof(WSRTActivityTheme))]
    public sealed class WSRTActivityDesigner : SequenceDesigner
    {
        public WSRTActivityDesigner()
        {
        }
    }

    public sealed class WSRTActivityTheme : CompositeDesignerTheme
    {
        public WSRTActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Connectors start with no cap and end in an arrowhead.
            this.ShowDropShadow = false;
            this.ConnectorStartCap = LineAnchor.None;
            this.ConnectorEndCap = LineAnchor.ArrowAnchor;

            this.ForeColor = Color.FromArgb(255, 128, 0, 0);
            this.BorderColor = Color.FromArgb(255, 255, 197, 138);
            this.BorderStyle = DashStyle.Solid;
            this.BackColorStart = Color.FromArgb(255, 255, 242, 242);
            this.BackColorEnd = Color.FromArgb(255, 255, 225, 225);
            this.BackgroundStyle = LinearGradientMode.Vertical;
        }
    }
}
