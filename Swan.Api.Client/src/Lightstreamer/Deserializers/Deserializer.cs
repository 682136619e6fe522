using System;
using System.Collections.Generic;
using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Deserializers
{
    /// <summary>
    /// Base class of the deserializers. Every item schema begins with the five standard fields
    /// (positions 1 to 5, as Lightstreamer field positions are 1-based): key, command, sequence era,
    /// sequence number and update type; a deserializer adds its own fields after them.
    /// </summary>
    /// <typeparam name="T">Target class to deserialize into</typeparam>
    internal abstract class Deserializer<T> : IDeserializer<T>
    {
        protected const int KeyIndex = 1;
        protected const int SequenceEraIndex = 3;
        protected const int SequenceNumberIndex = 4;
        protected const int UpdateTypeIndex = 5;

        public abstract LightstreamerMessage<T> GetData(IUpdateInfo serializedData);

        public abstract string[] FieldNames { get; }

        /// <summary>
        /// The field names separated by single spaces, as a table schema
        /// </summary>
        public string Schema
        {
            get { return string.Join(" ", FieldNames); }
        }

        /// <summary>
        /// A new list holding the five standard fields, for a deserializer to add its own fields to
        /// </summary>
        protected List<string> GetStandardFieldNames()
        {
            return new List<string> { Deserializer.KeyField, Deserializer.CommandField, Deserializer.SequenceEraField, Deserializer.SequenceNumberField, Deserializer.UpdateTypeField };
        }

        /// <summary>
        /// Wraps the item with the values of the standard fields of the update
        /// </summary>
        protected LightstreamerMessage<T> GetMessage(T item, IUpdateInfo update)
        {
            return new LightstreamerMessage<T>(update.GetLong(KeyIndex),
                Deserializer.GetCommandType(update),
                update.GetLong(SequenceEraIndex),
                update.GetLong(SequenceNumberIndex),
                update.GetEnum<UpdateType>(UpdateTypeIndex),
                item);
        }
    }

    /// <summary>
    /// Names of the standard fields and the reading of the Lightstreamer command
    /// </summary>
    internal static class Deserializer
    {
        public const string KeyField = "key";
        public const string CommandField = "command";
        public const string SequenceEraField = "se";
        public const string SequenceNumberField = "sn";
        public const string UpdateTypeField = "upt";

        /// <summary>
        /// The Lightstreamer command of the update (ADD, UPDATE or DELETE); Unknown when the table has no command field
        /// </summary>
        public static CommandType GetCommandType(IUpdateInfo update)
        {
            switch ((update.GetNewValue(CommandField) ?? string.Empty).ToUpperInvariant())
            {
                case "ADD":
                    return CommandType.Add;
                case "UPDATE":
                    return CommandType.Update;
                case "DELETE":
                    return CommandType.Remove;
                default:
                    return CommandType.Unknown;
            }
        }
    }
}
