using LorraVex.Logs;

namespace NordeTor.UI.Utilities
{

    /// <summary>
    /// Runs queued jobs on a fixed timer that starts as soon as an instance is constructed. Jobs
    /// stay in the queue between runs, and a job that throws is only logged.
    /// </summary>
    public class WorkItemQueue {
        /// <summary>
        /// Queue to manage background work items. The queue is serviced every _timeIntervalInMinutes.
        /// </summary>
        private Queue<Func<Task>> _workItemQue;


        private readonly ILogger _logger;
        /// <summary>
        /// Minutes between queue runs. The default of 5 gives a Task.Delay of 5 * 60 * 1000 =
        /// 300000 ms.
        /// </summary>
        private readonly int _timeIntervalInMinutes;
        private readonly int _maxQueueItems;

        /// <summary>
        /// class constructor with an option to override default setting for delay time 5 minutes
        /// </summary>
        /// <param name="timeIntervalInMinutes"> number of minutes.</param>
        public WorkItemQueue(Queue<Func<Task>> actions, ILogger logger, int timeIntervalInMinutes = 5, int maxQueueItems = 10)
        {
            _logger = logger;
            _timeIntervalInMinutes = timeIntervalInMinutes;
            _maxQueueItems = maxQueueItems;
            // The caller's queue is used directly rather than copied, so jobs already in it run on
            // the first pass.
            _workItemQue = actions;
            // This call is not awaited. The loop runs for the life of the process, and any
            // exception it throws is never observed.
            InitializeLoopAsync();
        }

        /// <summary>
        /// Initializes WorKItem queue which services WorkItems in the queue. 
        /// The queue is serviced every _timeIntervalInMinutes.
        /// </summary>
        /// <returns> Task object</returns>
        private async Task InitializeLoopAsync()
        {

            // convert timeIntervalInMinutes to milliseconds for Task.Delay()
            int delayTimeInMilliseconds = this._timeIntervalInMinutes * 60 * 1000;

            // The loop never exits, and the first run happens only after a full interval has
            // passed.
            while (true)
            {
                // services the Queue after the configured delay.
                await Task.Delay(delayTimeInMilliseconds);

                // processes the work items in the queue.
                await ProcessQueue();
            }
        }

        /// <summary>
        /// Adds WorkItem to the workItem queue
        /// </summary>
        /// <param name="item"> WorkItem to be added </param>
        public void Add(Func<Task> item)
        {
            // Adding a job that is already queued moves it to the back, so each delegate appears
            // in the queue at most once.
            if(Exist(item))
            {
                RemoveItemFromQueue(item);
            }
            _workItemQue.Enqueue(item);
        }
        
        public bool Exist(Func<Task> workItem)
        {
            // Uses delegate equality: the same method on the same target matches, but two
            // separately created lambdas do not.
            return _workItemQue.Any(q => q.Equals(workItem));
        }

        /// <summary>
        /// Removes the specified item from the queue
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public void RemoveItemFromQueue(Func<Task> item)
        {
            // Queue<T> cannot remove from the middle, so the queue is rebuilt from a list without
            // the first match. The field then points to a new instance.
            var items = _workItemQue.ToList();
            for (var index = 0; index < items.Count; index++)
            {
                if (items[index].Equals(item))
                {
                    items.RemoveAt(index);
                    _workItemQue = new Queue<Func<Task>>(items);
                    return;
                }
            }
        }

        /// <summary>
        /// Gets and invokes all the others which had been added to the Queue
        /// </summary>
        private async Task ProcessQueue()
        {
            // Runs from a snapshot, so jobs added while awaiting wait for the next run. After each
            // successful job, that job is removed from the queue.
            var queueItems = _workItemQue.ToList();

            foreach (var itemToProcess in queueItems)
            {
                try
                {
                    await itemToProcess();
                    RemoveItemFromQueue(itemToProcess);
                }
                catch
                {
                    this._logger.Error($"WorkItemQueue.ProcessQueue: Failed to Process WorkItem:{itemToProcess.ToString()}");
                }
            }
        }

        public int Count
        {
            get { return _workItemQue.Count;}
        }

        public void Clear()
        {
            _workItemQue.Clear();
        }
    }
}
