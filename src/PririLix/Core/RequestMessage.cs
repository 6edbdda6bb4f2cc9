/*
 * Request-and-answer messages for zero to four arguments, each class holding one default answering
 * delegate and a table of delegates per Channel. Subscribe without a channel overwrites the
 * default delegate, so the last subscriber is the one Request calls, and also appends the callback
 * to Subcribers; Subscribe with a channel sets or replaces that channel's entry. Request with no
 * default delegate logs a warning and returns default(TResult), and a channel request does the
 * same for an unknown channel. Clear drops only the default delegate, leaving channel entries and
 * the list in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PririLix.Core
{
    /// <summary>
    /// Same as the three-argument version, with no argument, plus Unscribe.
    /// </summary>
    public class RequestMessage<TResult>
    {
        /// <summary>
        /// The only delegate that Request without a channel calls; each plain Subscribe overwrites
        /// it.
        /// </summary>
        protected Func<TResult> MessageDelegate;
        protected readonly Dictionary<Channel, Func<TResult>> Channels = new Dictionary<Channel, Func<TResult>>();
        /// <summary>
        /// Every callback ever subscribed, in order and with repeats; the requests in this class
        /// never read it.
        /// </summary>
        protected List<Func<TResult>> Subcribers = new List<Func<TResult>>();

        /// <summary>
        /// Channel entries do not count, so this is true even when some channel would answer.
        /// </summary>
        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public void Clear()
        {
            // Channels and Subcribers are untouched, so channel requests keep being answered after
            // Clear.
            MessageDelegate = null;
        }

        public TResult Request()
        {
            if (MessageDelegate != null)
            {
                return MessageDelegate();
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public TResult Request(Channel channel)
        {
            Func<TResult> func;
            if (Channels.TryGetValue(channel, out func))
            {
                // A channel found but holding a null delegate, as after subscribing null, gives
                // default(TResult) without a warning, unlike an unknown channel; for an int result
                // both give 0.
                var result = default(TResult);
                if (func != null)
                {
                    result = func();
                }

                return result;
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public virtual void Subscribe(Func<TResult> callback)
        {
            // Last one wins: after Subscribe(a) and Subscribe(b), Request calls only b, though
            // both stay in Subcribers.
            MessageDelegate = callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, Func<TResult> callback)
        {
            // Checking first lets a second subscribe on the same channel replace the entry, where
            // Dictionary.Add would throw.
            if (Channels.ContainsKey(channel))
            {
                Channels[channel] = callback;
            }
            else
            {
                Channels.Add(channel, callback);
            }
            Subcribers.Add(callback);
        }

        /// <summary>
        /// If the callback is the one that answers Request, nothing answers any more.
        /// </summary>
        public virtual void Unscribe(Func<TResult> callback)
        {
            // Delegate equality compares target and method, so a new delegate made from the same
            // method of the same object also matches.
            if (MessageDelegate == callback)
            {
                MessageDelegate = null;
            }
            // List.Remove takes out only the first equal entry, and channel entries are left, so
            // the callback still answers on any channel it was given.
            Subcribers.Remove(callback);
        }
    }

    /// <summary>
    /// Same as the three-argument version, with one argument.
    /// </summary>
    public class RequestMessage<T0, TResult>
    {
        /// <summary>
        /// Default delegate that Request(param0) calls with the given argument unchanged.
        /// </summary>
        protected Func<T0, TResult> MessageDelegate;
        protected readonly Dictionary<Channel, Func<T0, TResult>> Channels = new Dictionary<Channel, Func<T0, TResult>>();
        protected List<Func<T0, TResult>> Subcribers = new List<Func<T0, TResult>>();

        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public void Clear()
        {
            MessageDelegate = null;
        }

        public TResult Request(T0 param0)
        {
            if (MessageDelegate != null)
            {
                return MessageDelegate(param0);
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        /// <summary>
        /// Same lookup as without arguments: param0 reaches only the delegate stored for that
        /// channel.
        /// </summary>
        public TResult Request(Channel channel, T0 param0)
        {
            Func<T0, TResult> func;
            if (Channels.TryGetValue(channel, out func))
            {
                var result = default(TResult);
                if (func != null)
                {
                    result = func(param0);
                }

                return result;
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public virtual void Subscribe(Func<T0, TResult> callback)
        {
            // The answer changes only through a later Subscribe or Clear.
            MessageDelegate = callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, Func<T0, TResult> callback)
        {
            if (Channels.ContainsKey(channel))
            {
                // Indexer assignment replaces the earlier channel delegate, which stays in
                // Subcribers.
                Channels[channel] = callback;
            }
            else
            {
                Channels.Add(channel, callback);
            }
            Subcribers.Add(callback);
        }
    }

    /// <summary>
    /// Same as the three-argument version, with two arguments.
    /// </summary>
    public class RequestMessage<T0, T1, TResult>
    {
        /// <summary>
        /// Default delegate for two-argument requests; both arguments are passed in the order
        /// given.
        /// </summary>
        protected Func<T0, T1, TResult> MessageDelegate;
        protected readonly Dictionary<Channel, Func<T0, T1, TResult>> Channels = new Dictionary<Channel, Func<T0, T1, TResult>>();
        protected List<Func<T0, T1, TResult>> Subcribers = new List<Func<T0, T1, TResult>>();

        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public void Clear()
        {
            MessageDelegate = null;
        }

        public TResult Request(T0 param0, T1 param1)
        {
            if (MessageDelegate != null)
            {
                return MessageDelegate(param0, param1);
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        /// <summary>
        /// An unknown channel logs the same warning as a missing default delegate; both return
        /// default(TResult), such as null for a reference result.
        /// </summary>
        public TResult Request(Channel channel, T0 param0, T1 param1)
        {
            Func<T0, T1, TResult> func;
            if (Channels.TryGetValue(channel, out func))
            {
                var result = default(TResult);
                if (func != null)
                {
                    result = func(param0, param1);
                }

                return result;
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public virtual void Subscribe(Func<T0, T1, TResult> callback)
        {
            // Overwrites any earlier default delegate; the earlier one is still kept in
            // Subcribers.
            MessageDelegate = callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, Func<T0, T1, TResult> callback)
        {
            if (Channels.ContainsKey(channel))
            {
                Channels[channel] = callback;
            }
            else
            {
                Channels.Add(channel, callback);
            }
            Subcribers.Add(callback);
        }
    }

    /// <summary>
    /// Three-argument form, built the same way as the others: one default delegate and one per
    /// channel.
    /// </summary>
    public class RequestMessage<T0, T1, T2, TResult>
    {
        protected Func<T0, T1, T2, TResult> MessageDelegate;
        protected readonly Dictionary<Channel, Func<T0, T1, T2, TResult>> Channels = new Dictionary<Channel, Func<T0, T1, T2, TResult>>();
        protected List<Func<T0, T1, T2, TResult>> Subcribers = new List<Func<T0, T1, T2, TResult>>();

        public bool IsEmpty()
        {
            // False once a plain Subscribe with a non-null callback has run, until Clear; channel
            // subscriptions leave it true.
            return MessageDelegate == null;
        }

        public void Clear()
        {
            MessageDelegate = null;
        }

        public TResult Request(T0 param0, T1 param1, T2 param2)
        {
            if (MessageDelegate != null)
            {
                return MessageDelegate(param0, param1, param2);
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public TResult Request(Channel channel, T0 param0, T1 param1, T2 param2)
        {
            Func<T0, T1, T2, TResult> func;
            if (Channels.TryGetValue(channel, out func))
            {
                var result = default(TResult);
                // Null entries are skipped silently, so a null stored for a channel reads as
                // default(TResult).
                if (func != null)
                {
                    result = func(param0, param1, param2);
                }

                return result;
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public virtual void Subscribe(Func<T0, T1, T2, TResult> callback)
        {
            // Same last-subscriber-wins rule as in the other classes.
            MessageDelegate = callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, Func<T0, T1, T2, TResult> callback)
        {
            if (Channels.ContainsKey(channel))
            {
                Channels[channel] = callback;
            }
            else
            {
                Channels.Add(channel, callback);
            }
            Subcribers.Add(callback);
        }
    }

    /// <summary>
    /// Four-argument form with the same default, channel and subscriber-list rules.
    /// </summary>
    public class RequestMessage<T0, T1, T2, T3, TResult>
    {
        protected Func<T0, T1, T2, T3, TResult> MessageDelegate;
        protected readonly Dictionary<Channel, Func<T0, T1, T2, T3, TResult>> Channels = new Dictionary<Channel, Func<T0, T1, T2, T3, TResult>>();
        protected List<Func<T0, T1, T2, T3, TResult>> Subcribers = new List<Func<T0, T1, T2, T3, TResult>>();

        public bool IsEmpty()
        {
            return MessageDelegate == null;
        }

        public void Clear()
        {
            MessageDelegate = null;
        }

        public TResult Request(T0 param0, T1 param1, T2 param2, T3 param3)
        {
            if (MessageDelegate != null)
            {
                // All four arguments go to the single default delegate; no other subscriber is
                // called.
                return MessageDelegate(param0, param1, param2, param3);
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public TResult Request(Channel channel, T0 param0, T1 param1, T2 param2, T3 param3)
        {
            Func<T0, T1, T2, T3, TResult> func;
            if (Channels.TryGetValue(channel, out func))
            {
                var result = default(TResult);
                if (func != null)
                {
                    // Only the channel's own delegate runs; the default delegate is never a
                    // fallback for a channel.
                    result = func(param0, param1, param2, param3);
                }

                return result;
            }
            else
            {
                Debug.LogWarning("You invoke null func");
                return default(TResult);
            }
        }

        public virtual void Subscribe(Func<T0, T1, T2, T3, TResult> callback)
        {
            MessageDelegate = callback;
            Subcribers.Add(callback);
        }

        public virtual void Subscribe(Channel channel, Func<T0, T1, T2, T3, TResult> callback)
        {
            // A repeated channel replaces its delegate instead of adding a second, so each channel
            // has one answer.
            if (Channels.ContainsKey(channel))
            {
                Channels[channel] = callback;
            }
            else
            {
                Channels.Add(channel, callback);
            }
            // Added to Subcribers even when it replaced an earlier channel entry, so the list can
            // hold more callbacks than are reachable.
            Subcribers.Add(callback);
        }
    }
}
