/*
 * Fills in the mediator collection that its child XslProcessor activities share, just before they
 * run. When the workflow has bound no Mediators and the code runs inside a WCF call, it finds the
 * ServiceConfigDataService the host attached. If that service names an XSLT file, it asks
 * ServiceMediatorsSection for the mediators of the incoming message's action. The children read
 * the collection through their parent when their own Mediators is null, so the lookup has to
 * finish before base.Execute schedules them.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using WelvaLix.ESB;

namespace MediatorActivityLibrary
{
    /// <summary>
    /// A sequence that mediates a message: it raises Invoking, loads the mediators of the current
    /// request's action when none are set (output mediators in Both mode, input mediators in the one-way
    /// modes), then runs its children, whose XslProcessors apply them.
    /// </summary>
    public class Mediator : SequenceActivity
    {
        /// <summary>
        /// Mediators is the collection that child XslProcessors fall back to when their own is
        /// null.
        /// </summary>
        public static DependencyProperty MediatorsProperty = DependencyProperty.Register("Mediators", typeof(MediatorElementCollection), typeof(Mediator));
        public static DependencyProperty MessageInputProperty = DependencyProperty.Register("MessageInput", typeof(Message), typeof(Mediator));
        public static DependencyProperty MessageOutputProperty = DependencyProperty.Register("MessageOutput", typeof(Message), typeof(Mediator));
        /// <summary>
        /// Invoking is raised before the lookup, so a handler can still set Mediators. The
        /// automatic load runs only if Mediators is null after that.
        /// </summary>
        public static DependencyProperty InvokingEvent = DependencyProperty.Register("Invoking", typeof(EventHandler), typeof(Mediator));

        /// <summary>
        /// Only Both changes the lookup, selecting output mediators. Every other value selects
        /// input mediators.
        /// </summary>
        public MediatorMode MediatorMode { get; set; }

        public MediatorElementCollection Mediators
        {
            get { return (MediatorElementCollection)GetValue(MediatorsProperty); }
            set { SetValue(MediatorsProperty, value); }
        }

        public Message MessageInput
        {
            get { return (Message)GetValue(MessageInputProperty); }
            set { SetValue(MessageInputProperty, value); }
        }

        public Message MessageOutput
        {
            get { return (Message)GetValue(MessageOutputProperty); }
            set { SetValue(MessageOutputProperty, value); }
        }

        public event EventHandler Invoking
        {
            add { AddHandler(InvokingEvent, value); }
            remove { RemoveHandler(InvokingEvent, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            RaiseEvent(InvokingEvent, this, EventArgs.Empty);
            // Outside a WCF call, or when Mediators is already set, nothing is loaded. If
            // Mediators is still null then, a child XslProcessor without its own collection
            // throws.
            if (Mediators == null && OperationContext.Current != null)
            {
                ServiceConfigDataService service = OperationContext.Current.Host.Extensions.Find<ServiceConfigDataService>();
                if (service != null && !string.IsNullOrEmpty(service.ServiceConfigData.Xslt))
                {
                    string file = service.ServiceConfigData.Xslt;
                    // The request's action picks the mediators, so one workflow can transform each
                    // operation differently from the same XSLT file.
                    string action = OperationContext.Current.IncomingMessageHeaders.Action;
                    Mediators = MediatorMode == MediatorMode.Both
                        ? ServiceMediatorsSection.GetOutputMediators(file, action)
                        : ServiceMediatorsSection.GetInputMediators(file, action);
                }
            }
            // Called last so the children see the Mediators set above.
            return base.Execute(executionContext);
        }
    }
}
