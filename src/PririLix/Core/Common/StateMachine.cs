/*
 * Holds one current state and, on Change, stores the new state before notifying, so any listener
 * reading CurrentState already sees it.
 */
namespace PririLix.Core.Common
{
    public sealed class StateMachine<T>
    {
        public readonly Message<T, T> OnChanged = new Message<T, T>();
        public readonly Message<T, T> SendingComplete = new Message<T, T>();

        private readonly Message<T, T> BroadcastMessage;

        public StateMachine()
        { }

        public StateMachine(T startState)
        {
            CurrentState = startState;
        }

        public StateMachine(T startState, Message<T, T> message)
        {
            BroadcastMessage = message;
            CurrentState = startState;
        }

        public T CurrentState { get; private set; }

        /// <summary>
        /// Sends OnChanged, then the optional shared message given to the constructor, then
        /// SendingComplete, each with (previous, new); equal states are not filtered out and the
        /// result is always true.
        /// </summary>
        public bool Change(T state)
        {
            var prevState = CurrentState;
            CurrentState = state;
            OnChanged.Send(prevState, state);
            if (BroadcastMessage != null)
            {
                BroadcastMessage.Send(prevState, state);
            }
            SendingComplete.Send(prevState, state);
            return true;
        }
    }
}
