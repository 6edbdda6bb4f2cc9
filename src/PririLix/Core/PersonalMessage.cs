/*
 * Subclasses of each Message form that hold at most one callback per target instead of a multicast
 * list. Subscribe replaces the broadcast callback or the channel's callback, so the newest
 * subscriber wins. Broadcast Unscribe clears the slot whatever callback is passed. None of the
 * overrides touch the Subcribers list, and Send, IsEmpty and Clear are inherited unchanged.
 */
using System;
using System.Collections.Generic;

namespace PririLix.Core
{
    public class PersonalMessage : Message
    {
        public override void Subscribe(System.Action callback)
        {
            // Replaces rather than combines: after Subscribe(a) then Subscribe(b), Send calls only
            // b.
            MessageDelegate = callback;
        }

        public override void Subscribe(Channel channel, System.Action callback)
        {
            // Overwrites any previous callback for the channel, following the same single-slot
            // rule.
            if (Channels.ContainsKey(channel)) Channels[channel] = callback;
            else Channels.Add(channel, callback);
        }

        public override void Unscribe(System.Action callback)
        {
            // The argument is ignored; any call empties the broadcast slot, even one with a
            // callback that was never subscribed.
            MessageDelegate = null;
        }

        public override void Unscribe(Channel channel, System.Action callback)
        {
            System.Action msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            // Removes the channel only when the stored delegate equals callback (same method and
            // target), so a replaced handler cannot unsubscribe its successor. Once the key is
            // gone, Send returns at the lookup.
            if (msg == callback) Channels.Remove(channel);
        }
    }

    /// <summary>
    /// One-argument form with the same single-slot rules.
    /// </summary>
    public class PersonalMessage<T0> : Message<T0>
    {
        public override void Subscribe(System.Action<T0> callback)
        {
            MessageDelegate = callback;
        }

        public override void Subscribe(Channel channel, System.Action<T0> callback)
        {
            if (Channels.ContainsKey(channel)) Channels[channel] = callback;
            else Channels.Add(channel, callback);
        }

        public override void Unscribe(System.Action<T0> callback)
        {
            MessageDelegate = null;
        }

        public override void Unscribe(Channel channel, System.Action<T0> callback)
        {
            System.Action<T0> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg == callback) Channels.Remove(channel);
        }
    }

    public class PersonalMessage<T0, T1> : Message<T0, T1>
    {
        public override void Subscribe(System.Action<T0, T1> callback)
        {
            MessageDelegate = callback;
        }

        public override void Subscribe(Channel channel, System.Action<T0, T1> callback)
        {
            if (Channels.ContainsKey(channel)) Channels[channel] = callback;
            else Channels.Add(channel, callback);
        }

        public override void Unscribe(System.Action<T0, T1> callback)
        {
            MessageDelegate = null;
        }

        public override void Unscribe(Channel channel, System.Action<T0, T1> callback)
        {
            System.Action<T0, T1> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg == callback) Channels.Remove(channel);
        }
    }

    public class PersonalMessage<T0, T1, T2> : Message<T0, T1, T2>
    {
        public override void Subscribe(System.Action<T0, T1, T2> callback)
        {
            MessageDelegate = callback;
        }

        public override void Subscribe(Channel channel, System.Action<T0, T1, T2> callback)
        {
            if (Channels.ContainsKey(channel)) Channels[channel] = callback;
            else Channels.Add(channel, callback);
        }

        public override void Unscribe(System.Action<T0, T1, T2> callback)
        {
            MessageDelegate = null;
        }

        public override void Unscribe(Channel channel, System.Action<T0, T1, T2> callback)
        {
            System.Action<T0, T1, T2> msg;
            if (!Channels.TryGetValue(channel, out msg)) return;
            if (msg == callback) Channels.Remove(channel);
        }
    }

    /// <summary>
    /// Unlike the smaller forms, this one does not override channel Unscribe, so the inherited
    /// version runs: it subtracts the callback and leaves the channel key holding null instead of
    /// removing it.
    /// </summary>
    public class PersonalMessage<T0, T1, T2, T3> : Message<T0, T1, T2, T3>
    {
        public override void Subscribe(System.Action<T0, T1, T2, T3> callback)
        {
            MessageDelegate = callback;
        }

        public override void Subscribe(Channel channel, System.Action<T0, T1, T2, T3> callback)
        {
            if (Channels.ContainsKey(channel)) Channels[channel] = callback;
            else Channels.Add(channel, callback);
        }

        public override void Unscribe(System.Action<T0, T1, T2, T3> callback)
        {
            MessageDelegate = null;
        }
    }
}
