// Stand-in for Lightstreamer.DotNet.Client.LSClient (and SubscribedTableKey) of the Lightstreamer .NET
// client library. It opens a stream session on the stand-in server (stubs/TradingServer) over plain HTTP,
// subscribes and unsubscribes tables, and calls the listeners on its own background thread.
//
// Stream protocol between stubs/Lightstreamer (client) and stubs/TradingServer (server), plain and our own;
// the same text heads the server's stream file. All on the REST port; paths are relative to
// ConnectionInfo.PushServerUrl (e.g. "http://127.0.0.1:5080").
// 1. Open: POST /lightstreamer/session {"AdapterSet":str,"User":str,"Password":str}.
//    The server checks User == "{AccountOperatorId}#{USERNAME upper-case}" of a logged-in REST session whose
//    token == Password. Refused: 401 {"Error":"User/password check failed"} -> PushUserException(Error).
//    Other non-200 status or no connection -> PushServerException.
//    Accepted: 200, application/x-ndjson, the response stays open; one JSON object per '\n'-terminated line:
//      {"Type":"session","Session":"<id>"}                                   first line, always
//      {"Type":"update","Table":n,"Pos":p,"Item":"<name>","Values":[str|null,...]}  values in schema order, Pos 1-based
//      {"Type":"eos","Table":n,"Pos":p,"Item":"<name>"}                       end of snapshot
//      {"Type":"probe"}                                                      keep-alive, every 5 s
//      {"Type":"end","Cause":n}                                              the server ends the session, then closes
//    OpenConnection returns once the "session" line is read; a background thread reads the rest. When the
//    response ends or breaks without CloseConnection, the listener gets OnEnd(cause) (if an "end" line came),
//    then OnClose(). A line that cannot be read gives OnFailure(PushServerException) instead.
// 2. Subscribe: POST /lightstreamer/control {"Session":id,"Op":"add","Table":n,"Mode":"MERGE"|"COMMAND",
//    "Group":"<group name, or item names joined by ' '>","Schema":"<field names joined by ' '>",
//    "DataAdapter":str|null,"Snapshot":bool}. The server resolves the group to an ordered item list (positions
//    1-based in that order). 200 {"Ok":true}, or 400 {"Error":"..."} -> SubscrException. The client numbers
//    the tables 1, 2, 3 ... per session; SubscribedTableKey wraps the number.
// 3. Unsubscribe: POST /lightstreamer/control {"Session":id,"Op":"delete","Table":n} -> 200 {"Ok":true};
//    400 -> SubscrException. The client then calls OnUnsubscr(pos, item) for each item seen and OnUnsubscrAll().
// 4. Close: POST /lightstreamer/control {"Session":id,"Op":"destroy"}; the server writes {"Type":"end","Cause":0}
//    and closes. CloseConnection sends this and stops reading without calling OnClose.
// 5. (server only) POST /lightstreamer/drop?user=<user> ends matching sessions with {"Type":"end","Cause":41}.
// Values are strings: numbers in invariant culture, "true"/"false", enums as integers, dates ISO 8601
// round-trip, TimeSpan "hh:mm:ss", Guid "N" or "D", null when absent. Every item schema starts with the
// standard fields key, command, se, sn, upt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Lightstreamer.DotNet.Client
{
    public class LSClient
    {
        private static readonly HttpClient Http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        private readonly object sync = new object();
        private StreamSession current;

        /// <summary>Opens a stream session (closing any open one); returns once the server has accepted it.</summary>
        public void OpenConnection(ConnectionInfo info, IConnectionListener listener)
        {
            CloseConnection();

            var baseUrl = info.PushServerUrl.TrimEnd('/');
            var body = new { AdapterSet = info.Adapter, User = info.User, Password = info.Password };
            HttpResponseMessage response;
            try
            {
                response = Http.Send(Post(baseUrl + "/lightstreamer/session", body), HttpCompletionOption.ResponseHeadersRead);
            }
            catch (HttpRequestException ex)
            {
                throw new PushServerException(ex.Message, ex);
            }

            if (response.StatusCode != HttpStatusCode.OK)
            {
                var text = ReadBody(response);
                response.Dispose();
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    throw new PushUserException(ErrorOf(text) ?? "User/password check failed");
                throw new PushServerException((int)response.StatusCode + " " + text);
            }

            StreamReader reader;
            StreamEvent first;
            try
            {
                reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8);
                first = JsonSerializer.Deserialize<StreamEvent>(reader.ReadLine() ?? "null", JsonOptions);
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException || ex is HttpRequestException)
            {
                response.Dispose();
                throw new PushServerException("The stream could not be read: " + ex.Message, ex);
            }
            if (first == null || first.Type != "session")
            {
                response.Dispose();
                throw new PushServerException("The stream did not start with a session line");
            }

            var session = new StreamSession(baseUrl, first.Session, response, listener);
            lock (sync)
                current = session;
            new Thread(() => Read(session, reader)) { IsBackground = true, Name = "LSClient " + session.Id }.Start();
        }

        /// <summary>Ends the open session, if any; its listener gets no OnClose.</summary>
        public void CloseConnection()
        {
            StreamSession session;
            lock (sync)
            {
                session = current;
                current = null;
                if (session == null)
                    return;
                session.Closed = true;
            }

            try
            {
                Control(session, new { Session = session.Id, Op = "destroy" });
            }
            catch (PushServerException)
            {
                // the server may have gone already; the session is over either way
            }
            catch (SubscrException)
            {
            }
            session.Response.Dispose();
        }

        public SubscribedTableKey SubscribeTable(SimpleTableInfo table, IHandyTableListener listener, bool commandLogic)
        {
            var extended = table as ExtendedTableInfo;
            return Subscribe(table, table.Group, extended == null ? new string[0] : extended.Items, listener);
        }

        public SubscribedTableKey SubscribeTable(ExtendedTableInfo table, IHandyTableListener listener, bool commandLogic)
        {
            return SubscribeTable((SimpleTableInfo)table, listener, commandLogic);
        }

        /// <summary>Subscribes each item as a table of its own.</summary>
        public SubscribedTableKey[] SubscribeItems(ExtendedTableInfo items, IHandyTableListener listener)
        {
            return items.Items.Select(item => Subscribe(items, item, new[] { item }, listener)).ToArray();
        }

        public void UnsubscribeTable(SubscribedTableKey key)
        {
            var session = key.Session;
            Control(session, new { Session = session.Id, Op = "delete", Table = key.Table });

            Table table;
            lock (session.Tables)
            {
                if (!session.Tables.Remove(key.Table, out table))
                    return;
            }
            foreach (var item in table.SeenItems())
                table.Listener.OnUnsubscr(item.Key, item.Value);
            table.Listener.OnUnsubscrAll();
        }

        /// <summary>Unsubscribes every key; the first failure is thrown after all were tried.</summary>
        public void UnsubscribeTables(SubscribedTableKey[] keys)
        {
            Exception failure = null;
            foreach (var key in keys)
            {
                try
                {
                    UnsubscribeTable(key);
                }
                catch (Exception ex) when (ex is SubscrException || ex is PushServerException)
                {
                    failure = failure ?? ex;
                }
            }
            if (failure != null)
                throw failure;
        }

        private SubscribedTableKey Subscribe(SimpleTableInfo info, string group, string[] items, IHandyTableListener listener)
        {
            StreamSession session;
            lock (sync)
                session = current;
            if (session == null)
                throw new SubscrException("No open connection");

            var table = new Table(listener, info.Schema.Split(' ', StringSplitOptions.RemoveEmptyEntries), items);
            int number;
            lock (session.Tables)
            {
                number = ++session.LastTable;
                // registered before the request, so no update sent right after it is missed
                session.Tables[number] = table;
            }

            try
            {
                Control(session, new
                {
                    Session = session.Id, Op = "add", Table = number, Mode = info.Mode, Group = group,
                    Schema = info.Schema, DataAdapter = info.DataAdapter, Snapshot = info.Snapshot
                });
            }
            catch
            {
                lock (session.Tables)
                    session.Tables.Remove(number);
                throw;
            }
            return new SubscribedTableKey(session, number);
        }

        /// <summary>The background reader of one session: hands each line to the listeners.</summary>
        private void Read(StreamSession session, StreamReader reader)
        {
            int? endCause = null;
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var e = JsonSerializer.Deserialize<StreamEvent>(line, JsonOptions);
                    switch (e == null ? null : e.Type)
                    {
                        case "update":
                            var updated = TableOf(session, e.Table);
                            if (updated != null)
                            {
                                updated.Seen(e.Pos, e.Item);
                                Notify(() => updated.Listener.OnUpdate(e.Pos, e.Item, new UpdateInfo(updated.Fields, e.Values ?? new string[0])));
                            }
                            break;
                        case "eos":
                            var ended = TableOf(session, e.Table);
                            if (ended != null)
                                Notify(() => ended.Listener.OnSnapshotEnd(e.Pos, e.Item));
                            break;
                        case "end":
                            endCause = e.Cause;
                            break;
                    }
                }
            }
            catch (JsonException ex)
            {
                if (!EndedByServer(session))
                    return;
                session.Response.Dispose();
                Notify(() => session.Listener.OnFailure(new PushServerException("Unreadable stream line: " + ex.Message, ex)));
                return;
            }
            catch (Exception)
            {
                // the stream broke (or CloseConnection disposed it): told below unless the client closed it
            }

            if (!EndedByServer(session))
                return;
            session.Response.Dispose();
            if (endCause.HasValue)
                Notify(() => session.Listener.OnEnd(endCause.Value));
            Notify(() => session.Listener.OnClose());
        }

        /// <summary>Marks a session over because its stream ended; false when the client had closed it.</summary>
        private bool EndedByServer(StreamSession session)
        {
            lock (sync)
            {
                if (session.Closed)
                    return false;
                session.Closed = true;
                if (current == session)
                    current = null;
                return true;
            }
        }

        private static Table TableOf(StreamSession session, int number)
        {
            lock (session.Tables)
            {
                Table table;
                return session.Tables.TryGetValue(number, out table) ? table : null;
            }
        }

        /// <summary>A listener's fault stays with the listener: the stream goes on.</summary>
        private static void Notify(Action call)
        {
            try
            {
                call();
            }
            catch (Exception)
            {
            }
        }

        private static void Control(StreamSession session, object request)
        {
            HttpResponseMessage response;
            try
            {
                response = Http.Send(Post(session.BaseUrl + "/lightstreamer/control", request));
            }
            catch (HttpRequestException ex)
            {
                throw new PushServerException(ex.Message, ex);
            }

            using (response)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                    return;
                var text = ReadBody(response);
                if (response.StatusCode == HttpStatusCode.BadRequest)
                    throw new SubscrException(ErrorOf(text) ?? text);
                throw new PushServerException((int)response.StatusCode + " " + text);
            }
        }

        private static HttpRequestMessage Post(string url, object body)
        {
            return new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
            };
        }

        private static string ReadBody(HttpResponseMessage response)
        {
            using (var reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>The "Error" text of a JSON error body, or null.</summary>
        private static string ErrorOf(string body)
        {
            try
            {
                using (var document = JsonDocument.Parse(body))
                {
                    JsonElement error;
                    return document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty("Error", out error)
                        ? error.GetString()
                        : null;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>One line of the stream.</summary>
        private sealed class StreamEvent
        {
            public string Type { get; set; }
            public string Session { get; set; }
            public int Table { get; set; }
            public int Pos { get; set; }
            public string Item { get; set; }
            public string[] Values { get; set; }
            public int Cause { get; set; }
        }

        /// <summary>One subscribed table: its listener, its fields and the items seen so far (by position).</summary>
        internal sealed class Table
        {
            private readonly Dictionary<int, string> items = new Dictionary<int, string>();

            public Table(IHandyTableListener listener, string[] fields, string[] knownItems)
            {
                Listener = listener;
                Fields = fields;
                for (var i = 0; i < knownItems.Length; i++)
                    items[i + 1] = knownItems[i];
            }

            public IHandyTableListener Listener { get; private set; }
            public string[] Fields { get; private set; }

            public void Seen(int pos, string item)
            {
                lock (items)
                    items[pos] = item;
            }

            public KeyValuePair<int, string>[] SeenItems()
            {
                lock (items)
                    return items.OrderBy(i => i.Key).ToArray();
            }
        }

        private sealed class UpdateInfo : IUpdateInfo
        {
            private readonly string[] fields;
            private readonly string[] values;

            public UpdateInfo(string[] fields, string[] values)
            {
                this.fields = fields;
                this.values = values;
            }

            public string GetNewValue(int fieldPos)
            {
                return values[fieldPos - 1];
            }

            public string GetNewValue(string fieldName)
            {
                var index = Array.IndexOf(fields, fieldName);
                return index < 0 || index >= values.Length ? null : values[index];
            }

            public override string ToString()
            {
                return string.Join(", ", values.Select((value, i) => (i < fields.Length ? fields[i] : "#" + (i + 1)) + "=" + value));
            }
        }

        /// <summary>One stream session of an LSClient.</summary>
        internal sealed class StreamSession
        {
            public StreamSession(string baseUrl, string id, HttpResponseMessage response, IConnectionListener listener)
            {
                BaseUrl = baseUrl;
                Id = id;
                Response = response;
                Listener = listener;
            }

            public string BaseUrl { get; private set; }
            public string Id { get; private set; }
            public HttpResponseMessage Response { get; private set; }
            public IConnectionListener Listener { get; private set; }
            public readonly Dictionary<int, Table> Tables = new Dictionary<int, Table>();
            public int LastTable;
            public bool Closed;
        }
    }

    /// <summary>The handle of one subscribed table: its session and number.</summary>
    public class SubscribedTableKey
    {
        internal SubscribedTableKey(LSClient.StreamSession session, int table)
        {
            Session = session;
            Table = table;
        }

        internal LSClient.StreamSession Session { get; private set; }
        internal int Table { get; private set; }

        public override string ToString()
        {
            return "table " + Table + " of session " + Session.Id;
        }
    }
}
