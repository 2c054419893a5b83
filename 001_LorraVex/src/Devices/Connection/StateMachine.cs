/*
 * Models a logger's logging lifecycle as a table of (trigger, next state) pairs for each source
 * state. StateTransitionsBuilder fills that table from the chosen start and stop options.
 * LoggerStateMachine builds it once in its constructor, then moves CurrentState when Triggered
 * finds a matching trigger for the current state. Because the first matching pair wins, the order
 * in which the builder adds pairs decides the outcome when a state holds the same trigger twice.
 */
using LorraVex.Common;
using static LorraVex.Common.Definitions;
using LorraVex.Devices.Configuration;
using LorraVex.Logs;

namespace LorraVex.Devices.Connection
{
    public class StateTransitionsBuilder
    {
        /// <summary>
        /// Only these four states can have outgoing transitions. Stopped is never a key, so no
        /// trigger moves the machine out of it; only ResetState or the setter can.
        /// </summary>
        private Dictionary<LoggerLoggingState, List<(Trigger, LoggerLoggingState)>> _transitions = new()
        {
            { LoggerLoggingState.AwaitingButtonStart, new List<(Trigger, LoggerLoggingState)>() },
            { LoggerLoggingState.Logging, new List<(Trigger, LoggerLoggingState)>() },
            { LoggerLoggingState.AwaitingButtonRestart, new List<(Trigger, LoggerLoggingState)>() },
            { LoggerLoggingState.AwaitingDelayedStart, new List<(Trigger, LoggerLoggingState)>() }
        };

        /// <summary>
        /// Private constructor, so a builder is only obtained through GetBuilder, which gives a
        /// fresh table each time.
        /// </summary>
        private StateTransitionsBuilder() { }

        public static StateTransitionsBuilder GetBuilder() => new();

        public StateTransitionsBuilder AddStatesForStartOptions(StartType startOptions)
        {
            switch (startOptions)
            {
                case StartType.NextLoggingInterval:
                    _transitions[LoggerLoggingState.AwaitingDelayedStart].Add((Trigger.LoggerStartEv, LoggerLoggingState.Logging));
                    break;
                case StartType.OnButtonPush:
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.LoggerStartEv, LoggerLoggingState.Logging));
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.UserStartAction, LoggerLoggingState.Logging));
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.LoggerRestartEv, LoggerLoggingState.Logging));
                    break;

                case StartType.AfterDelay:
                    _transitions[LoggerLoggingState.AwaitingDelayedStart].Add((Trigger.LoggerStartEv, LoggerLoggingState.Logging));
                    break;

                // Adds LoggerStartEv to AwaitingDelayedStart for AwaitingButtonStart. The
                // constructor adds start options before stop options, so this pair stays ahead of
                // the LoggerStartEv to Logging pair that AllowButtonRestart adds later, and
                // GetTransition picks it.
                case StartType.OnButtonPushDelay:
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.LoggerStartEv, LoggerLoggingState.AwaitingDelayedStart));
                    _transitions[LoggerLoggingState.AwaitingDelayedStart].Add((Trigger.LoggerStartEv, LoggerLoggingState.Logging));
                    _transitions[LoggerLoggingState.AwaitingDelayedStart].Add((Trigger.UserStartAction, LoggerLoggingState.Logging));
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.UserStartAction, LoggerLoggingState.Logging));
                    break;
                // Now adds nothing, and neither does any value not listed.
                case StartType.Now:
                    break;
                default:
                    break;
            }
            return this;
        }

        public StateTransitionsBuilder AddStatesForStopOptions(StopButtonOptions stopButtonOptions)
        {
            // Logging always gets these stop transitions, whatever the option.
            _transitions[LoggerLoggingState.Logging].Add((Trigger.LoggerStopEv, LoggerLoggingState.Stopped));
            _transitions[LoggerLoggingState.Logging].Add((Trigger.UserStopAction, LoggerLoggingState.Stopped));
            switch (stopButtonOptions)
            {
                case StopButtonOptions.AllowButtonRestart:
                    _transitions[LoggerLoggingState.Logging].Add((Trigger.LoggerPauseEv, LoggerLoggingState.AwaitingButtonRestart));
                    _transitions[LoggerLoggingState.Logging].Add((Trigger.UserPauseAction, LoggerLoggingState.AwaitingButtonRestart));
                    _transitions[LoggerLoggingState.AwaitingButtonRestart].Add((Trigger.LoggerRestartEv, LoggerLoggingState.Logging));
                    _transitions[LoggerLoggingState.AwaitingButtonRestart].Add((Trigger.UserRestartAction, LoggerLoggingState.Logging));
                    // AllowButtonRestart also lets AwaitingButtonStart go straight to Logging,
                    // whatever start option was chosen. With OnButtonPush these repeat pairs
                    // already present, which changes nothing because only the first match is used.
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.LoggerStartEv, LoggerLoggingState.Logging));
                    _transitions[LoggerLoggingState.AwaitingButtonStart].Add((Trigger.UserStartAction, LoggerLoggingState.Logging));
                    break;
                case StopButtonOptions.OnButtonPush:
                    break;
                case StopButtonOptions.None:
                    break;
            }
            return this;
        }

        /// <summary>
        /// Drops states with no pairs, so StartType.Now with StopButtonOptions.None yields only a
        /// Logging entry; the lists in the result are the same list objects the builder filled.
        /// </summary>
        public Dictionary<LoggerLoggingState, List<(Trigger, LoggerLoggingState)>> Build()
        {
            return _transitions.Where(d => d.Value.Any()).ToDictionary(k => k.Key, v => v.Value);
        }
    }

    public class LoggerStateMachine
    {
        /// <summary>
        /// Starts in Logging regardless of the options; the public setter and ResetState can set a
        /// different starting state.
        /// </summary>
        public LoggerLoggingState CurrentState { get; set; } = LoggerLoggingState.Logging;

        Dictionary<LoggerLoggingState, List<(Trigger, LoggerLoggingState)>> _transitions;

        private ILogger _logger => NorsaFen.Current.Logger;

        public LoggerStateMachine(StartType startOptions, StopButtonOptions stopButtonOptions)
        {
            _transitions = StateTransitionsBuilder.GetBuilder()
                .AddStatesForStartOptions(startOptions)
                .AddStatesForStopOptions(stopButtonOptions)
                .Build();
        }

        /// <summary>
        /// Publishes LoggerStateMachineInitialisedMessage only when the state actually changes;
        /// resetting to the current state publishes nothing.
        /// </summary>
        public void ResetState(LoggerLoggingState newState)
        {
            if (CurrentState != newState)
            {
                CurrentState = newState;
                Messenger.Current.Publish(new LoggerStateMachineInitialisedMessage());
            }
        }

        /// <summary>
        /// An unmatched trigger returns false with the current state, so the assignment leaves
        /// CurrentState unchanged.
        /// </summary>
        public (bool result, LoggerLoggingState newState) Triggered(Trigger trigger)
        {
            (bool result, LoggerLoggingState newState) a = GetTransition(trigger);
            CurrentState = a.newState;
            return a;
        }

        /// <summary>
        /// Looks up the first pair for the trigger without changing state, so a transition can be
        /// previewed.
        /// </summary>
        public (bool result, LoggerLoggingState newState) GetTransition(Trigger trigger)
        {
            var validTransitions = ValidTransitions(CurrentState);
            if (validTransitions.Any(t => t.Item1 == trigger))
            {
                return (true, validTransitions.First(t => t.Item1 == trigger).Item2);
            }
            return (false, CurrentState);
        }

        public override string ToString()
        {
            string str = "{\n";
            foreach (var transitionKey in _transitions.Keys)
            {
                str += $"\t[{transitionKey}] => [\n";
                foreach (var transitionItem in _transitions[transitionKey])
                {
                    str += $"\t\t({transitionItem.Item1}, {transitionItem.Item2}),\n";
                }
                str += "\t],\n";
            }
            str += "}\n" + $" CurrentState : {CurrentState.ToString()}";
            return str;
        }

        /// <summary>
        /// Returns the machine's own list for a known state, so edits by the caller change the
        /// table; any other state, such as Stopped, gets a new empty list.
        /// </summary>
        public List<(Trigger trigger, LoggerLoggingState nextState)> ValidTransitions(LoggerLoggingState forState)
        {
            if (_transitions.ContainsKey(forState))
                return _transitions[forState];

            return new List<(Trigger trigger, LoggerLoggingState nextState)>();
        }
    }
}
