using System;
using UnityEngine;

namespace PririLix.Core
{
    /// <summary>
    /// Observable value. Every Set reports the old and new values to OnChange and, when given, to
    /// BroadcastMessage.
    /// </summary>
    public class Data<T> : IEquatable<Data<T>>
    {
        #region fields
        private T value;

        // A message that is called when anyone changes
        public Message<T, T> BroadcastMessage = null;

        // A message that is called when the value changes
        public Message<T, T> OnChange = new Message<T, T>();
        #endregion

        #region properties
        public bool IsInitialized { get; private set; }

        public T Value
        {
            get { return Get(); }
            set { Set(value); }
        }
        #endregion

        #region constructors
        public Data()
        { }

        public Data(T initValue)
        {
            Set(initValue);
            IsInitialized = true;
        }

        /// <summary>
        /// Counts as initialized while still holding default(T), so Get does not log.
        /// </summary>
        public Data(Message<T, T> message)
        {
            BroadcastMessage = message;
            IsInitialized = true;
        }

        public Data(T initValue, Message<T, T> message)
        {
            BroadcastMessage = message;
            Set(initValue);
            IsInitialized = true;
        }
        #endregion

        #region logic
        /// <summary>
        /// Raised when the stored IDataItem reports an inner update; both arguments are the current
        /// value.
        /// </summary>
        private void Change()
        {
            OnChange.Send(value, value);
        }
        #endregion

        #region methods
        /// <summary>
        /// Make implicit conversions with current type
        /// <example> int value = myData;
        /// If data wasn't initialized before you will get a default T value on exit
        /// </example>
        /// </summary>
        /// <param name="d">data type where you store T type value</param>
        /// <returns></returns>
        public static implicit operator T(Data<T> d)
        {
            return d.Get();
        }

        /// <summary>
        /// Returns the stored value, logging an error if it was never initialized
        /// </summary>
        /// <returns>return clean T value from Data<T></returns>
        public T Get()
        {
            // Reading before initialization still returns the value and only logs an error.
            if (!IsInitialized)
                Debug.LogError("You're getting non initilized data " + typeof(T) + " " + value);

            return value;
        }

        /// <summary>
        /// Assing new value to current data and sends it in all subscribers if they any
        /// </summary>
        /// <param name="newValue">type T</param>
        /// <returns>new value of type T that you set in Data<T></returns>
        public T Set(T newValue)
        {
            var oldValue = value;
            // Moves the Update subscription from the old item to the new one, so only the stored
            // item can raise Change.
            var oldItem = oldValue as IDataItem<T>;

            if (oldItem != null)
                oldItem.Update.Unscribe(Change);
            var newItem = newValue as IDataItem<T>;

            if (newItem != null)
                newItem.Update.Subscribe(Change);

            value = newValue;

            if (!IsInitialized)
                IsInitialized = true;

            // Fires even when newValue equals oldValue; no equality check is made.
            OnChange.Send(oldValue, newValue);

            if (BroadcastMessage != null)
                BroadcastMessage.Send(oldValue, newValue);

            return newValue;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact type, so a subclass instance never equals a Data<T> here.
            return obj.GetType() == typeof(Data<T>) && Equals((Data<T>)obj);
        }

        public bool Equals(Data<T> other)
        {
            // other must not be null; null values compare as equal to each other only.
            return object.Equals(other.Value, Value);
        }

        public static bool operator ==(Data<T> a, Data<T> b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (null == (object)a || null == (object)b)
                return false;

            // Compares stored values, so two distinct instances holding equal values are ==.
            return object.Equals(a.Value, b.Value);
        }

        public static bool operator !=(Data<T> a, Data<T> b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // The hash follows the mutable value, so a Data must not change while it is a
            // dictionary key; a null value hashes as 0.
            return value != null ? value.GetHashCode() : 0;
        }

        public override string ToString()
        {
            // A null value prints as an empty string.
            return value != null ? value.ToString() : string.Empty;
        }
        #endregion
    }
}
