namespace Swan.Api.Client.Lightstreamer
{
    /// <summary>
    ///   Represents a Lightstreamer field update event, which is triggered by Lightstreamer channel messages (usually periodically).
    /// </summary>
    internal class LightstreamerMessage<T>
    {
        /// <summary>
        /// Row key of the update; it is set only through the constructor.
        /// </summary>
        public long Key { get; private set; }

        /// <summary>
        ///   The update command, which can be CommandType.DELETE or CommandType.UPDATE.
        /// </summary>
        public CommandType Command { get; set; }

        /// <summary>
        ///   The Command Sequnece Era.
        /// </summary>
        public long SequenceEra { get; private set; }

        /// <summary>
        ///   The Command Sequence Number.
        /// </summary>
        public long SequenceNumber { get; private set; }

        /// <summary>
        ///   The type of the Command Event.
        /// </summary>
        public UpdateType UpdateType { get; private set; }

        /// <summary>
        /// The deserialized payload; it can be default(T) if the producer passes that.
        /// </summary>
        public T Item { get; private set; }

        public LightstreamerMessage(long key, CommandType command, long sequenceEra, long sequenceNumber, UpdateType updateType, T item)
        {
            Key = key;
            Command = command;
            SequenceEra = sequenceEra;
            SequenceNumber = sequenceNumber;
            UpdateType = updateType;
            Item = item;
        }
    }
}
