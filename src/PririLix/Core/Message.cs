/*
 * Implements a publish/subscribe event in five forms, for zero to four arguments, all built the
 * same way. A callback goes either to a broadcast delegate, which Send without a channel invokes,
 * or to a per-Channel delegate, which Send with that channel invokes; neither Send reaches the
 * other group. Subscribe and Unscribe are virtual so subclasses can change the policy. Every
 * callback is also recorded in a list that no Send reads. Data<T> uses the two-argument form to
 * report old and new values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PririLix.Core
{
    public class Message
    {
        /// <summary>
        /// Multicast delegate for broadcast subscribers; null means nobody is subscribed, which
        /// both IsEmpty and Send test.
        /// </summary>
        protected System.Action MessageDelegate = null;
        /// <summary>
        /// One combined delegate per channel; a key stays in the dictionary after its last callback
        /// is removed, holding null.
        /// </summary>
        protected readonly Dictionary<Channel, System.Action> Channels = new Dictionary<Channel, System.Action>();
        /// <summary>
        /// Bookkeeping list of callbacks from both Subscribe overloads. Duplicates are kept, and no
        /// method here reads it.
        /// </summary>
        protected List<System.Action> Subcribers = new List<System.Action>();

        /// <summary>
        /// Looks only at broadcast subscribers, so a message that has only channel subscribers
        /// still reports empty.
        /// </summary>
        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        /// <summary>
        /// Drops only the broadcast delegate; channel delegates and the Subcribers list are left as
        /// they were.
        /// </summary>
        public virtual void Clear()
        {
            MessageDelegate = null;
        }

        /// <summary>
        /// Invokes broadcast callbacks in subscription order; an exception in one stops the ones
        /// after it.
        /// </summary>
        public void Send()
        {
            if (MessageDelegate != null) MessageDelegate();
        }

        public void Send(Channel channel)
        {
            System.Action msg;
            // An unknown channel is a silent no-op.
            if (!Channels.TryGetValue(channel, out msg)) return;
            // The null check covers channels whose callbacks were all removed by Unscribe, which
            // leaves a null entry behind.
            if (msg != null) msg();
        }

        public virtual void Subscribe(System.Action callback)
        {
            // There is no duplicate check: subscribing the same callback twice makes Send call it
            // twice.
            MessageDelegate += callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, System.Action callback)
        {
            System.Action msg;
            if (!Channels.TryGetValue(channel, out msg))
            {
                Channels.Add(channel, callback);
            }
            else
            {
                // Delegates are immutable, so += builds a new delegate that must be written back
                // into the dictionary.
                msg += callback;
                Channels[channel] = msg;
            }

            Subcribers.Add(callback);
        }

        public virtual void Unscribe(System.Action callback)
        {
            // Removes the last occurrence of callback from the invocation list. An absent callback
            // changes nothing, and removing the only one leaves null.
            MessageDelegate -= callback;
            // List.Remove drops only the first matching entry, so each call removes one record.
            Subcribers.Remove(callback);
        }

        public virtual void Unscribe(Channel channel, System.Action callback)
        {
            System.Action msg;
            // For an unknown channel there is nothing to remove, and the list is left untouched as
            // well.
            if (!Channels.TryGetValue(channel, out msg)) return;
            msg -= callback;

            // Written back even when the result is null, which is why the key remains.
            Channels[channel] = msg;
            Subcribers.Remove(callback);
        }
    }

    /// <summary>
    /// Same scheme as Message, with one argument handed to every callback.
    /// </summary>
    public class Message<T0>
    {
        protected System.Action<T0> MessageDelegate = null;
        protected readonly Dictionary<Channel, System.Action<T0>> Channels = new Dictionary<Channel, System.Action<T0>>();
        protected List<System.Action<T0>> Subcribers = new List<System.Action<T0>>();

        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public virtual void Clear()
        {
            MessageDelegate = null;
        }

        public void Send(T0 param0)
        {
            // Every broadcast subscriber receives the same param0 value.
            if (MessageDelegate != null) MessageDelegate(param0);
        }

        public void Send(Channel channel, T0 param0)
        {
            System.Action<T0> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg != null) msg(param0);
        }

        public virtual void Subscribe(System.Action<T0> callback)
        {
            MessageDelegate += callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, System.Action<T0> callback)
        {
            System.Action<T0> msg;
            if (!Channels.TryGetValue(channel, out msg))
            {
                Channels.Add(channel, callback);
            }
            else
            {
                msg += callback;
                Channels[channel] = msg;
            }

            Subcribers.Add(callback);
        }

        public virtual void Unscribe(System.Action<T0> callback)
        {
            MessageDelegate -= callback;
            Subcribers.Remove(callback);
        }

        public virtual void Unscribe(Channel channel, System.Action<T0> callback)
        {
            System.Action<T0> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            // Subtracting from a delegate that lacks callback, or from null, gives back that same
            // delegate or null without throwing.
            msg -= callback;

            Channels[channel] = msg;
            Subcribers.Remove(callback);
        }
    }

    /// <summary>
    /// Two-argument form; Data&lt;T&gt; passes the old value as param0 and the new value as param1.
    /// </summary>
    public class Message<T0, T1>
    {
        protected System.Action<T0, T1> MessageDelegate = null;
        protected readonly Dictionary<Channel, System.Action<T0, T1>> Channels = new Dictionary<Channel, System.Action<T0, T1>>();
        protected List<System.Action<T0, T1>> Subcribers = new List<System.Action<T0, T1>>();

        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public virtual void Clear()
        {
            MessageDelegate = null;
        }

        public void Send(T0 param0, T1 param1)
        {
            if (MessageDelegate != null) MessageDelegate(param0, param1);
        }

        public void Send(Channel channel, T0 param0, T1 param1)
        {
            System.Action<T0, T1> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg != null) msg(param0, param1);
        }

        public virtual void Subscribe(System.Action<T0, T1> callback)
        {
            MessageDelegate += callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, System.Action<T0, T1> callback)
        {
            System.Action<T0, T1> msg;
            if (!Channels.TryGetValue(channel, out msg))
            {
                // A channel's first callback is stored as it is, with nothing to combine.
                Channels.Add(channel, callback);
            }
            else
            {
                msg += callback;
                Channels[channel] = msg;
            }

            Subcribers.Add(callback);
        }

        public virtual void Unscribe(System.Action<T0, T1> callback)
        {
            MessageDelegate -= callback;
            Subcribers.Remove(callback);
        }

        public virtual void Unscribe(Channel channel, System.Action<T0, T1> callback)
        {
            System.Action<T0, T1> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            msg -= callback;

            Channels[channel] = msg;
            Subcribers.Remove(callback);
        }
    }

    /// <summary>
    /// Three-argument form, otherwise identical to Message&lt;T0, T1&gt;.
    /// </summary>
    public class Message<T0, T1, T2>
    {
        protected System.Action<T0, T1, T2> MessageDelegate = null;
        protected readonly Dictionary<Channel, System.Action<T0, T1, T2>> Channels = new Dictionary<Channel, System.Action<T0, T1, T2>>();
        protected List<System.Action<T0, T1, T2>> Subcribers = new List<System.Action<T0, T1, T2>>();

        /// <summary>
        /// Returns true after Clear even when channel callbacks still exist.
        /// </summary>
        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public virtual void Clear()
        {
            MessageDelegate = null;
        }

        public void Send(T0 param0, T1 param1, T2 param2)
        {
            if (MessageDelegate != null) MessageDelegate(param0, param1, param2);
        }

        public void Send(Channel channel, T0 param0, T1 param1, T2 param2)
        {
            System.Action<T0, T1, T2> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg != null) msg(param0, param1, param2);
        }

        public virtual void Subscribe(System.Action<T0, T1, T2> callback)
        {
            MessageDelegate += callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, System.Action<T0, T1, T2> callback)
        {
            System.Action<T0, T1, T2> msg;
            if (!Channels.TryGetValue(channel, out msg))
            {
                Channels.Add(channel, callback);
            }
            else
            {
                msg += callback;
                Channels[channel] = msg;
            }

            Subcribers.Add(callback);
        }

        public virtual void Unscribe(System.Action<T0, T1, T2> callback)
        {
            MessageDelegate -= callback;
            Subcribers.Remove(callback);
        }

        public virtual void Unscribe(Channel channel, System.Action<T0, T1, T2> callback)
        {
            System.Action<T0, T1, T2> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            msg -= callback;

            Channels[channel] = msg;
            Subcribers.Remove(callback);
        }
    }

    /// <summary>
    /// Four-argument form, the largest arity defined here.
    /// </summary>
    public class Message<T0, T1, T2, T3>
    {
        protected System.Action<T0, T1, T2, T3> MessageDelegate = null;
        protected readonly Dictionary<Channel, System.Action<T0, T1, T2, T3>> Channels = new Dictionary<Channel, System.Action<T0, T1, T2, T3>>();
        protected List<System.Action<T0, T1, T2, T3>> Subcribers = new List<System.Action<T0, T1, T2, T3>>();

        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public virtual void Clear()
        {
            MessageDelegate = null;
        }

        public void Send(T0 param0, T1 param1, T2 param2, T3 param3)
        {
            // Arguments are passed by position, so every subscriber sees the same four values in
            // the same order.
            if (MessageDelegate != null) MessageDelegate(param0, param1, param2, param3);
        }

        public void Send(Channel channel, T0 param0, T1 param1, T2 param2, T3 param3)
        {
            System.Action<T0, T1, T2, T3> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg != null) msg(param0, param1, param2, param3);
        }

        public virtual void Subscribe(System.Action<T0, T1, T2, T3> callback)
        {
            MessageDelegate += callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, System.Action<T0, T1, T2, T3> callback)
        {
            System.Action<T0, T1, T2, T3> msg;
            if (!Channels.TryGetValue(channel, out msg))
            {
                Channels.Add(channel, callback);
            }
            else
            {
                msg += callback;
                Channels[channel] = msg;
            }

            Subcribers.Add(callback);
        }

        public virtual void Unscribe(System.Action<T0, T1, T2, T3> callback)
        {
            MessageDelegate -= callback;
            Subcribers.Remove(callback);
        }

        public virtual void Unscribe(Channel channel, System.Action<T0, T1, T2, T3> callback)
        {
            System.Action<T0, T1, T2, T3> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            msg -= callback;

            // Same write-back as the other forms. PersonalMessage<T0, T1, T2, T3> relies on this
            // method because it does not override it.
            Channels[channel] = msg;
            Subcribers.Remove(callback);
        }
    }
}
