// Stand-in for System.Workflow.ComponentModel (Windows Workflow Foundation 3, WF3), which Mono never
// shipped (its System.Workflow.*.dll are empty shells) and no registry serves; IPNWorkFlow and
// WorkflowHelper are written against it. Only the members the callers use, but activities really run:
// the runtime calls Execute on the root activity, which runs its children in order.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Workflow.ComponentModel
{
    /// <summary>
    /// Names a value kept per activity with GetValue/SetValue (a workflow property or an attached one).
    /// </summary>
    public sealed class DependencyProperty
    {
        private readonly string _name;
        private readonly Type _propertyType;
        private readonly Type _ownerType;

        private DependencyProperty(string name, Type propertyType, Type ownerType)
        {
            _name = name;
            _propertyType = propertyType;
            _ownerType = ownerType;
        }

        /// <summary>
        /// Declares a property of the specified type owned by the specified type.
        /// </summary>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null or empty");
            if (propertyType == null) throw new ArgumentNullException("propertyType", "propertyType can't be null");
            if (ownerType == null) throw new ArgumentNullException("ownerType", "ownerType can't be null");
            return new DependencyProperty(name, propertyType, ownerType);
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the type of the property's values.
        /// </summary>
        public Type PropertyType
        {
            get { return _propertyType; }
        }

        /// <summary>
        /// Gets the type that declared the property.
        /// </summary>
        public Type OwnerType
        {
            get { return _ownerType; }
        }

        public override string ToString()
        {
            return _ownerType.Name + "." + _name;
        }
    }

    /// <summary>
    /// A step of a workflow.
    /// </summary>
    public class Activity
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
        private string _name;
        private string _description;
        private CompositeActivity _parent;
        private bool _isCreated;

        /// <summary>
        /// Gets or sets the name of the activity.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the description of the activity.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets the composite activity that holds this one; null for the workflow itself.
        /// </summary>
        public CompositeActivity Parent
        {
            get { return _parent; }
            internal set { _parent = value; }
        }

        /// <summary>
        /// Gets the value of the property on this activity, the property type's default when it was never set.
        /// </summary>
        public object GetValue(DependencyProperty dependencyProperty)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty", "dependencyProperty can't be null");
            object value;
            if (_values.TryGetValue(dependencyProperty, out value)) return value;
            return dependencyProperty.PropertyType.IsValueType ? Activator.CreateInstance(dependencyProperty.PropertyType) : null;
        }

        /// <summary>
        /// Sets the value of the property on this activity.
        /// </summary>
        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty", "dependencyProperty can't be null");
            if (value == null ? dependencyProperty.PropertyType.IsValueType && Nullable.GetUnderlyingType(dependencyProperty.PropertyType) == null : !dependencyProperty.PropertyType.IsInstanceOfType(value))
                throw new ArgumentException(string.Format("{0} takes values of type {1}", dependencyProperty, dependencyProperty.PropertyType.FullName), "value");
            _values[dependencyProperty] = value;
        }

        /// <summary>
        /// Runs the activity; the provider is the runtime that runs the workflow. Does nothing here.
        /// An exception thrown ends (terminates) the whole workflow.
        /// </summary>
        protected internal virtual void Execute(IServiceProvider provider)
        {
        }

        /// <summary>
        /// Gets whether a sequence runs this activity in its turn; false for handlers that run only on an event.
        /// </summary>
        internal virtual bool RunsInSequence
        {
            get { return true; }
        }

        /// <summary>
        /// Gets whether the runtime has created the workflow this activity belongs to.
        /// </summary>
        internal bool IsCreated
        {
            get { return _isCreated || (_parent != null && _parent.IsCreated); }
            set { _isCreated = value; }
        }

        /// <summary>
        /// Gets the workflow (the outermost activity) this activity belongs to.
        /// </summary>
        internal Activity RootActivity
        {
            get
            {
                Activity activity = this;
                while (activity.Parent != null) activity = activity.Parent;
                return activity;
            }
        }
    }

    /// <summary>
    /// An activity made of other activities.
    /// </summary>
    public class CompositeActivity : Activity
    {
        private readonly ActivityCollection _activities;
        private bool _canModifyActivities;

        /// <summary>
        /// Creates a composite activity with no children.
        /// </summary>
        public CompositeActivity()
        {
            _activities = new ActivityCollection(this);
        }

        /// <summary>
        /// Gets the child activities.
        /// </summary>
        public ActivityCollection Activities
        {
            get { return _activities; }
        }

        /// <summary>
        /// Gets or sets whether the children may be changed after the runtime has created the workflow.
        /// </summary>
        protected internal bool CanModifyActivities
        {
            get { return _canModifyActivities; }
            set { _canModifyActivities = value; }
        }

        /// <summary>
        /// Runs the children in order, leaving out the handlers (fault, cancellation) that run only on an event.
        /// </summary>
        internal void ExecuteActivities(IServiceProvider provider)
        {
            // A copy, so that an activity that adds to its parent doesn't break the loop.
            foreach (Activity activity in new List<Activity>(_activities))
            {
                if (activity.RunsInSequence)
                {
                    activity.Execute(provider);
                }
            }
        }
    }

    /// <summary>
    /// The children of a composite activity; adding one sets its Parent.
    /// </summary>
    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity _owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, Activity item)
        {
            checkChange();
            adopt(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, Activity item)
        {
            checkChange();
            adopt(item);
            this[index].Parent = null;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            checkChange();
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            checkChange();
            foreach (Activity activity in this) activity.Parent = null;
            base.ClearItems();
        }

        private void checkChange()
        {
            if (_owner.IsCreated && !_owner.CanModifyActivities)
                throw new InvalidOperationException(string.Format("the activities of '{0}' can't be changed once the runtime has created the workflow", _owner.Name));
        }

        private void adopt(Activity item)
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            if (item.Parent != null) throw new InvalidOperationException(string.Format("activity '{0}' already belongs to '{1}'", item.Name, item.Parent.Name));
            for (Activity ancestor = _owner; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor == item) throw new InvalidOperationException(string.Format("activity '{0}' can't contain itself", item.Name));
            }
            item.Parent = _owner;
        }
    }

    /// <summary>
    /// A condition an activity (such as an IfElse branch) evaluates.
    /// </summary>
    public abstract class ActivityCondition
    {
        /// <summary>
        /// Evaluates the condition for the activity that holds it; the provider is the runtime.
        /// </summary>
        public abstract bool Evaluate(Activity activity, IServiceProvider provider);
    }

    /// <summary>
    /// The handlers run when a workflow is cancelled; this stand-in never cancels a workflow, so they never run.
    /// </summary>
    public sealed class CancellationHandlerActivity : CompositeActivity
    {
        internal override bool RunsInSequence
        {
            get { return false; }
        }
    }

    /// <summary>
    /// The handlers of faults; this stand-in has no fault handlers to put in it, so a fault always
    /// terminates the workflow and these never run.
    /// </summary>
    public sealed class FaultHandlersActivity : CompositeActivity
    {
        internal override bool RunsInSequence
        {
            get { return false; }
        }
    }
}
