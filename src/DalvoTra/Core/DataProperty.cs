/*
 * Declares parameterless marker attributes with no fields, so only their presence on a member
 * carries meaning. AttributeUsage limits where each may be placed: DataProperty on properties;
 * UnityField, MessageSimple and MessageRequest on fields; Initializer, MessageHandler, Logger and
 * Updater on methods; Setter and Getter on either properties or methods.
 */
using UnityEngine;
using System;

namespace DalvoTra.Core
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DataProperty : Attribute
    {
        public DataProperty() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class UnityField : Attribute
    {
        public UnityField() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class Initializer : Attribute
    {
        public Initializer() { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class Setter : Attribute
    {
        public Setter() { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public class Getter : Attribute
    {
        public Getter() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MessageHandler : Attribute
    {
        public MessageHandler() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class Logger : Attribute
    {
        public Logger() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class Updater : Attribute
    {
        public Updater() { }
    }

    /// <summary>
    /// Has no AttributeUsage, so the language default applies: any target, at most once per member,
    /// and inherited by derived members and classes.
    /// </summary>
    public class TempMember : Attribute
    {
        public TempMember() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MessageSimple : Attribute
    {
        public MessageSimple() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MessageRequest : Attribute
    {
        public MessageRequest() { }
    }
}
