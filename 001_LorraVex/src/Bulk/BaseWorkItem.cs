using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LorraVex.Bulk
{
    public abstract class BaseWorkItem : IWorkItem
    {
        #region Private Members
        private WorkItemStatus _currentStatus;
        #endregion Private Members

        #region Constructor
        protected BaseWorkItem()
        {
            // Each instance gets a fresh Id; Id is settable, so a caller can overwrite it.
            Id = Guid.NewGuid();
        }

        #endregion Constructor

        #region IWorkItem Interface Members

        public abstract Task<object> RunAsync(object args);
        public abstract void TakeDown();
        public abstract Dictionary<string, object> GetSerializedObject();
        public event EventHandler<WorkItemStatus> WorkItemStatusChanged;
        #endregion IWorkItem Interface Members

        #region Properties
        public string Name { get; set; }
        public Guid Id { get; set; }
        public string SerialNumber { get; set; }
        public WorkItemStatus CurrentStatus
        {
            get => _currentStatus;
            set
            {
                // The event fires only on a real change and before the field is stored, so
                // handlers that read CurrentStatus still see the old value.
                if (_currentStatus != value)
                {
                    WorkItemStatusChanged?.Invoke(this, value);
                }
                _currentStatus = value;
            }
        }
        public List<FailurePolicyRule> FailurePolicies { get; set; }
        public bool RequireResultFromPreviousTask { get; set; }
        public object Result { get; set; }
        public Exception ExceptionInfo { get; set; }
        #endregion Properties

        #region Public Methods
        public virtual void Abort()
        {
            // Publishing the abort message lets a running queue abort this item's failure policies
            // as well.
            CurrentStatus = WorkItemStatus.WaitingForCancellation;
            NorsaFen.Current.Publish(new Messages.WorkItemAbortedMessage(this));
        }

        public virtual void ReInitializeCancellationToken()
        {
            // A re-init of the cancellation token is not mandatory for some work items and
            // only mandatory for the ones which need to be executed again by the failure policies
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Any failure, including a null FailurePolicies or null ExceptionTypes, is logged and
        /// yields an empty dictionary instead of throwing.
        /// </summary>
        protected Dictionary<string, object> SerializeFailurePolicies()
        {
            try
            {
                var serializedFailurePolicies = new Dictionary<string, object>();
                foreach (var item in FailurePolicies)
                {
                    var failurePolicyDictionary = new Dictionary<string, object>();
                    var exceptionTypes = new List<string>();
                    item.ExceptionTypes.ToList().ForEach((c) =>
                    {
                        exceptionTypes.Add(c.Name);
                    });

                    failurePolicyDictionary.Add("Parameters", item.Policy.GetSerializedObject());
                    // The Type objects themselves are stored here, not the collected names.
                    failurePolicyDictionary.Add("ExceptionTypes", item.ExceptionTypes);

                    // Policies are kept by their type's name, which the queue is rebuilt from, so
                    // only the first rule of each policy type is kept; a later one of the same
                    // type is left out rather than dropping every policy.
                    serializedFailurePolicies.TryAdd(item.Policy.GetType().Name, failurePolicyDictionary);
                }
                return serializedFailurePolicies;
            }
            catch (Exception ex)
            {
                NorsaFen.Current.GetInstance<Logs.ILogger>().Error(ex.ToString());
            }

            return new Dictionary<string, object>();
        }

        #endregion Protected Methods
    }
}
