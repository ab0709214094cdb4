// Stand-in for the Windows Workflow Foundation 3.5 engine (System.Workflow.ComponentModel): a plain,
// synchronous, in-process replacement holding only the types and members this project's files use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Workflow.Activities;
using System.Workflow.Runtime;

namespace System.Workflow.ComponentModel
{
    public sealed class DependencyProperty
    {
        DependencyProperty(Type propertyType)
        {
            PropertyType = propertyType;
        }

        public Type PropertyType { get; private set; }

        /// <summary>
        /// Register ignores name and ownerType and keeps no registry of properties, unlike WF,
        /// whose DependencyProperty records them as its Name and OwnerType.
        /// </summary>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            return new DependencyProperty(propertyType);
        }
    }

    public abstract class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        readonly Dictionary<DependencyProperty, ActivityBind> binds = new Dictionary<DependencyProperty, ActivityBind>();

        /// <summary>The activity an ActivityBind set on this object resolves its Name from.</summary>
        internal abstract Activity BindOwner { get; }

        public object GetValue(DependencyProperty dependencyProperty)
        {
            ActivityBind bind;
            if (binds.TryGetValue(dependencyProperty, out bind)) return bind.GetRuntimeValue(BindOwner);
            object value;
            if (values.TryGetValue(dependencyProperty, out value)) return value;
            return dependencyProperty.PropertyType.IsValueType ? Activator.CreateInstance(dependencyProperty.PropertyType) : null;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            ActivityBind bind;
            if (binds.TryGetValue(dependencyProperty, out bind)) bind.SetRuntimeValue(BindOwner, value);
            else values[dependencyProperty] = value;
        }

        public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
        {
            binds[dependencyProperty] = bind;
        }

        public void AddHandler(DependencyProperty dependencyEvent, object value)
        {
            values[dependencyEvent] = Delegate.Combine(GetValue(dependencyEvent) as Delegate, (Delegate)value);
        }

        public void RemoveHandler(DependencyProperty dependencyEvent, object value)
        {
            values[dependencyEvent] = Delegate.Remove(GetValue(dependencyEvent) as Delegate, (Delegate)value);
        }
    }

    /// <summary>
    /// Binds a property to a member of another activity: Name is "/Parent" (the owner's parent) or
    /// the name of an activity of the workflow, Path a dotted chain of fields or properties.
    /// </summary>
    public sealed class ActivityBind
    {
        public string Name { get; set; }
        public string Path { get; set; }

        internal object GetRuntimeValue(Activity owner)
        {
            object target = Resolve(owner);
            foreach (string member in Path.Split('.')) target = ReadMember(target, member);
            return target;
        }

        internal void SetRuntimeValue(Activity owner, object value)
        {
            object target = Resolve(owner);
            string[] members = Path.Split('.');
            for (int i = 0; i < members.Length - 1; i++) target = ReadMember(target, members[i]);
            MemberInfo last = FindMember(target, members[members.Length - 1]);
            if (last is PropertyInfo) ((PropertyInfo)last).SetValue(target, value, null);
            else ((FieldInfo)last).SetValue(target, value);
        }

        Activity Resolve(Activity owner)
        {
            Activity target = Name == "/Parent" ? owner.Parent : owner.Root.Find(Name);
            if (target == null) throw new InvalidOperationException(string.Format("ActivityBind of '{0}': no activity '{1}'", owner.Name, Name));
            return target;
        }

        internal static object ReadMember(object target, string name)
        {
            if (target == null) throw new NullReferenceException(string.Format("Cannot read '{0}' of null", name));
            MemberInfo member = FindMember(target, name);
            return member is PropertyInfo ? ((PropertyInfo)member).GetValue(target, null) : ((FieldInfo)member).GetValue(target);
        }

        static MemberInfo FindMember(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MemberInfo member = (MemberInfo)type.GetProperty(name, flags) ?? type.GetField(name, flags);
                if (member != null) return member;
            }
            throw new MissingMemberException(target.GetType().FullName, name);
        }
    }

    public sealed class WorkflowParameterBinding : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(WorkflowParameterBinding));

        public string ParameterName { get; set; }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        internal Activity Owner;

        internal override Activity BindOwner { get { return Owner; } }
    }

    public sealed class WorkflowParameterBindingCollection : Collection<WorkflowParameterBinding>
    {
        readonly Activity owner;

        public WorkflowParameterBindingCollection(Activity owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, WorkflowParameterBinding item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }

        internal WorkflowParameterBinding Find(string parameterName)
        {
            return this.FirstOrDefault(b => b.ParameterName == parameterName);
        }
    }

    public enum ActivityExecutionStatus { Executing, Closed }

    public sealed class ActivityExecutionContext
    {
        internal ActivityExecutionContext(WorkflowRuntime runtime, WorkflowRequest request)
        {
            Runtime = runtime;
            Request = request;
        }

        internal WorkflowRuntime Runtime { get; private set; }

        /// <summary>The service call that started this instance; null when it was started otherwise.</summary>
        internal WorkflowRequest Request { get; private set; }

        /// <summary>As in WF, a sequence that answers Executing has only scheduled its children: they run now.</summary>
        internal void ExecuteActivity(Activity activity)
        {
            // The activity, and for a sequence its children, run at once on the calling thread,
            // whereas WF's ExecuteActivity only schedules the activity for the workflow scheduler
            // to run later.
            if (activity.Execute(this) == ActivityExecutionStatus.Executing) ((System.Workflow.Activities.SequenceActivity)activity).RunChildren(this);
        }
    }

    public class Activity : DependencyObject
    {
        internal Guid InstanceId;

        public Activity()
        {
            Enabled = true;
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public CompositeActivity Parent { get; internal set; }

        public Guid WorkflowInstanceId { get { return Root.InstanceId; } }

        internal Activity Root
        {
            get
            {
                Activity activity = this;
                while (activity.Parent != null) activity = activity.Parent;
                return activity;
            }
        }

        internal override Activity BindOwner { get { return this; } }

        /// <summary>This activity and every activity below it.</summary>
        internal virtual IEnumerable<Activity> Tree()
        {
            yield return this;
        }

        internal Activity Find(string name)
        {
            return Tree().FirstOrDefault(a => a.Name == name);
        }

        protected internal virtual void InitializeProperties()
        {
        }

        protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }

        protected void RaiseEvent(DependencyProperty dependencyEvent, object sender, EventArgs e)
        {
            EventHandler handler = GetValue(dependencyEvent) as EventHandler;
            if (handler != null) handler(sender, e);
        }
    }

    public sealed class ActivityCollection : Collection<Activity>
    {
        readonly CompositeActivity owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Adding an activity never checks CanModifyActivities here, unlike WF, which throws
        /// InvalidOperationException when a composite's Activities change while CanModifyActivities
        /// is false.
        /// </summary>
        protected override void InsertItem(int index, Activity item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class CompositeActivity : Activity
    {
        public CompositeActivity()
        {
            Activities = new ActivityCollection(this);
        }

        public ActivityCollection Activities { get; private set; }

        protected internal bool CanModifyActivities { get; set; }

        internal override IEnumerable<Activity> Tree()
        {
            return new[] { this }.Concat(Activities.SelectMany(a => a.Tree()));
        }
    }

    public sealed class FaultHandlersActivity : CompositeActivity
    {
    }

    public sealed class ThrowActivity : Activity
    {
        public Exception Fault { get; set; }
        public Type FaultType { get; set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (Fault != null) throw Fault;
            if (FaultType != null) throw (Exception)Activator.CreateInstance(FaultType);
            throw new InvalidOperationException(string.Format("Thrown by activity '{0}'", Name));
        }
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    public sealed class WorkflowMarkupSourceAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are dropped, whereas WF's attribute keeps them as its FileName and
        /// MD5Digest properties.
        /// </summary>
        public WorkflowMarkupSourceAttribute(string fileName, string md5Digest)
        {
        }
    }
}
