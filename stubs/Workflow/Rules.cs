// Stand-in for the Windows Workflow Foundation 3.5 rules engine (System.Workflow.Activities.Rules): reads a
// workflow's embedded "<type>.rules" (RuleDefinitions markup) and evaluates the CodeDom elements this
// project's rules use.
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Workflow.ComponentModel;
using System.Xml.Linq;

namespace System.Workflow.Activities.Rules
{
    public class RuleConditionReference
    {
        public string ConditionName { get; set; }

        /// <summary>
        /// Internal in this stub; in WF, RuleConditionReference is an ActivityCondition whose
        /// public Evaluate also takes an IServiceProvider.
        /// </summary>
        internal bool Evaluate(Activity activity)
        {
            Activity root = activity.Root;
            XElement condition = RuleDefinitions.Named(root, "Conditions", "RuleExpressionCondition", ConditionName);
            return (bool)RuleDefinitions.Evaluate(RuleDefinitions.Part(condition, "Expression"), root);
        }
    }

    public class RuleSetReference
    {
        public string RuleSetName { get; set; }

        internal void Execute(Activity activity)
        {
            XElement ruleSet = RuleDefinitions.Named(activity.Root, "RuleSets", "RuleSet", RuleSetName);
            if (ruleSet.Descendants().Any(e => e.Name.LocalName == "Rule"))
                throw new NotSupportedException(string.Format("Rule set '{0}': this stand-in runs only rule sets without rules", RuleSetName));
        }
    }

    static class RuleDefinitions
    {
        static readonly ConcurrentDictionary<Type, XElement> loaded = new ConcurrentDictionary<Type, XElement>();

        static XElement For(Type workflowType)
        {
            return loaded.GetOrAdd(workflowType, type =>
            {
                string name = type.FullName + ".rules";
                using (var stream = type.Assembly.GetManifestResourceStream(name))
                {
                    if (stream == null) throw new InvalidOperationException("Missing embedded rules " + name);
                    return XElement.Load(stream);
                }
            });
        }

        internal static XElement Named(Activity root, string section, string kind, string name)
        {
            XElement found = Part(For(root.GetType()), section, false).Elements().FirstOrDefault(
                e => e.Name.LocalName == kind && (string)e.Attribute("Name") == name);
            if (found == null) throw new InvalidOperationException(string.Format("{0} '{1}' not found in the rules of {2}", kind, name, root.GetType().FullName));
            return found;
        }

        /// <summary>The content of the property element "Owner.part" (with content false: that element itself).</summary>
        internal static XElement Part(XElement element, string part, bool content = true)
        {
            XElement property = element.Elements().First(e => e.Name.LocalName == element.Name.LocalName + "." + part);
            return content ? property.Elements().First() : property;
        }

        internal static object Evaluate(XElement expression, Activity root)
        {
            switch (expression.Name.LocalName)
            {
                case "CodeThisReferenceExpression":
                    return root;
                case "CodeFieldReferenceExpression":
                    return ActivityBind.ReadMember(Evaluate(Part(expression, "TargetObject"), root), (string)expression.Attribute("FieldName"));
                case "CodePropertyReferenceExpression":
                    return ActivityBind.ReadMember(Evaluate(Part(expression, "TargetObject"), root), (string)expression.Attribute("PropertyName"));
                case "CodePrimitiveExpression":
                    XElement value = expression.Elements().Any() ? Part(expression, "Value") : null;
                    if (value == null || value.Name.LocalName == "Null") return null;
                    return Convert.ChangeType(value.Value, Type.GetType("System." + value.Name.LocalName), CultureInfo.InvariantCulture);
                case "CodeBinaryOperatorExpression":
                    object left = Evaluate(Part(expression, "Left"), root);
                    object right = Evaluate(Part(expression, "Right"), root);
                    // Only ValueEquality is evaluated and every other operator falls through to
                    // NotSupportedException, while WF's rules engine evaluates all
                    // CodeBinaryOperatorType values.
                    if ((string)expression.Attribute("Operator") == "ValueEquality") return Equals(left, right);
                    break;
            }
            throw new NotSupportedException("Rule element not supported by this stand-in: " + expression.Name.LocalName);
        }
    }
}
