/*
 * Defines two serializable exception types for ID lookups: one for an icon that has no custom ID,
 * and one for an ID with no match. Each type has a default-message constructor, a message
 * constructor, an inner-exception constructor and a serialization constructor, and all of them
 * pass straight to Exception.
 */
using System;
using System.Runtime.Serialization;



namespace ProtypeTrynsformerWPF.Support
{
    [Serializable]
    class IconCustomIDException : Exception
    {
        public IconCustomIDException() : base("There is no custom ID for Icon")
        {

        }
        public IconCustomIDException(string message) : base(message)
        {

        }
        public IconCustomIDException(string message, Exception inner) : base(message, inner)
        {

        }
        /// <summary>
        /// Rebuilds the exception from SerializationInfo when it is deserialized, which
        /// Serializable exceptions need.
        /// </summary>
        protected IconCustomIDException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }
    }
    [Serializable]
    class NoIDMatchException : Exception
    {
        public NoIDMatchException(): base("There is no match for given ID")
        {

        }
        public NoIDMatchException(string message): base(message)
        {

        }
        public NoIDMatchException(string message, Exception inner) : base(message, inner)
        {

        }
        protected NoIDMatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }
    }
}
