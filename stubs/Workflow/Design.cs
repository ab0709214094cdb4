// Stand-in for the Windows Workflow Foundation 3.5 designer types (System.Workflow.ComponentModel.Design):
// plain types that let the activities and their theme compile and construct; nothing is drawn.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Workflow.ComponentModel.Design
{
    public class ActivityToolboxItem
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityDesignerThemeAttribute : Attribute
    {
        public ActivityDesignerThemeAttribute(Type designerThemeType)
        {
        }
    }

    public class SequenceDesigner
    {
    }

    public class WorkflowTheme
    {
    }

    public enum LineAnchor { None, ArrowAnchor }

    public class CompositeDesignerTheme
    {
        public CompositeDesignerTheme(WorkflowTheme theme)
        {
        }

        public bool ShowDropShadow { get; set; }
        public LineAnchor ConnectorStartCap { get; set; }
        public LineAnchor ConnectorEndCap { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public DashStyle BorderStyle { get; set; }
        public Color BackColorStart { get; set; }
        public Color BackColorEnd { get; set; }
        public LinearGradientMode BackgroundStyle { get; set; }
    }
}
