// Stand-in for the listener and update interfaces of the Lightstreamer .NET client library
// (Lightstreamer.DotNet.Client.IHandyTableListener, IConnectionListener, IUpdateInfo).
// Only the members Swan.Api.Client implements or calls.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>Receives the events of one subscribed table, on the client's background thread.</summary>
    public interface IHandyTableListener
    {
        void OnUpdate(int itemPos, string itemName, IUpdateInfo update);
        void OnSnapshotEnd(int itemPos, string itemName);
        void OnRawUpdatesLost(int itemPos, string itemName, int lostUpdates);
        void OnUnsubscr(int itemPos, string itemName);
        void OnUnsubscrAll();
    }

    /// <summary>Receives the events of the stream session, on the client's background thread.</summary>
    public interface IConnectionListener
    {
        /// <summary>The server ended the session, giving a cause; OnClose follows.</summary>
        void OnEnd(int cause);

        /// <summary>The stream was closed or lost without the client having asked for it.</summary>
        void OnClose();

        /// <summary>The server sent what the client cannot read: the session is given up (no OnClose follows).</summary>
        void OnFailure(PushServerException e);
    }

    /// <summary>One update of one item: the field values in schema order.</summary>
    public interface IUpdateInfo
    {
        /// <summary>The value of the field at the 1-based position in the schema (null when absent).</summary>
        string GetNewValue(int fieldPos);

        /// <summary>The value of the named field, or null when the schema has no such field.</summary>
        string GetNewValue(string fieldName);
    }
}
