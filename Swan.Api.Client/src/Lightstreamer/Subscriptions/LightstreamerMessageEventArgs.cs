/*
 * Carries one LightstreamerMessage<T> as the payload of an EventHandler-style event.
 */
using System;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class LightstreamerMessageEventArgs<T> : EventArgs
    {
        public LightstreamerMessage<T> Message { get; private set; }

        public LightstreamerMessageEventArgs(LightstreamerMessage<T> message)
        {
            Message = message;
        }
    }
}
