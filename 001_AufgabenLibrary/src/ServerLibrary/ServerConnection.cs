/*
 * Manages the client side of the TCP link to the task server. Connect resolves the host, opens the
 * socket, starts a background receive loop, and then runs a version handshake; it raises Connected
 * only when the versions fit. Empfange collects incoming bytes, cuts them into messages at the
 * delimiter byte, and hands each message to AufgabenApi.NachrichtenQueue. Disconnect stops that
 * loop through the shared stop flag, closes the socket and raises Disconnected. The loop itself
 * calls Disconnect when the remote side goes away.
 */
using AufgabenLibrary.Exceptions;
using AufgabenLibrary.Library;
using AufgabenLibrary.ServerLibrary.NachrichtenTypen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace AufgabenLibrary.ServerLibrary
{
    // Repräsentiert die Aufgaben.Server Verbindung
    public class ServerConnection
    {
        #region Felder
        /// <summary>
        /// Shared between the caller of Disconnect and the receive thread. Disconnect sets it,
        /// Empfange resets it at start, and after the loop it tells a requested stop apart from a
        /// lost connection.
        /// </summary>
        private bool stop;
        private Thread empfangsThread;
        /// <summary>
        /// Filled by the receive thread and consumed one message at a time. It can hold several
        /// complete messages plus a partial one.
        /// </summary>
        private List<byte> bytesReceived;
        #endregion

        #region Eigenschaften
        #region Connection
        /// <summary>
        /// Starts as an unconnected socket so IsConnected works before the first Connect. Connect
        /// replaces it with a new socket on every attempt.
        /// </summary>
        public Socket Connection { get; private set; } = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        #endregion

        #region IsConnected
        public bool IsConnected
        {
            get
            {
                try
                {
                    if (Connection != null && Connection.Connected)
                    {
                        // A zero-wait Poll returns true when data is readable or when the peer has
                        // closed. A one-byte Peek returning 0 picks out the closed case without
                        // removing data from the stream.
                        if (Connection.Poll(0, SelectMode.SelectRead))
                        {
                            byte[] b = new byte[1];
                            if (Connection.Receive(b, SocketFlags.Peek) == 0)
                                return false;
                            return true;
                        }

                        return true;
                    }
                    else
                        return false;
                }
                catch
                {
                    // Any socket error, including one from a closed or disposed socket, counts as
                    // not connected.
                    return false;
                }
            }
        }
        #endregion

        #region IsReceivingData
        public bool IsReceivingData
        {
            get
            {
                // True while unread bytes wait in the socket or part of a message is still
                // buffered.
                return (Connection.Available > 0 || bytesReceived.Count > 0);
            }
        }
        #endregion

        #region IsSendingData
        public bool IsSendingData { get; private set; }
        #endregion

        #region Zeiterfassung
        public Zeiterfassung Zeiterfassung { get; internal set; }
        #endregion
        #endregion

        #region Events
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        #endregion

        #region Konstruktor
        public ServerConnection()
        {
            bytesReceived = new List<byte>();
        }
        #endregion

        #region Methoden
        #region Connect
        /// <summary>
        /// Returns true at once when already connected. Otherwise it tries the parsed IP directly,
        /// or each IPv4 address of the host in turn, waiting up to timeout milliseconds per
        /// attempt. The same timeout bounds the wait for the handshake reply, so the worst case is
        /// about one timeout per address plus one for the handshake.
        /// </summary>
        public bool Connect(String _host, int _port, int timeout = 3000)
        {
            if (IsConnected)
                return true;

            // Variablen
            IPAddress ip;
            bool isValidIP = IPAddress.TryParse(_host, out ip);

            // Prüfen ob der Server aus einer IPAdresse besteht
            if (!isValidIP)
            {
                IPAddress[] IPs = null;

                #region Aus Domain IpAdressen holen
                // Only IPv4 addresses are kept because each attempt creates an InterNetwork
                // socket. A failed lookup returns false instead of throwing.
                try
                {
                    // IPAdressen holen
                    IPs = Dns.GetHostEntry(_host).AddressList.Where(addr => addr.AddressFamily == AddressFamily.InterNetwork).ToArray();
                }
                catch (Exception)
                {
                    return false;
                }
                #endregion

                #region Connection
                try
                {
                    foreach (IPAddress _ip in IPs)
                    {
                        Connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                        Connection.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, timeout);

                        IAsyncResult result = Connection.BeginConnect(_ip, _port, null, null);

                        // Waits up to timeout for the asynchronous connect; a connect that has not
                        // completed by then is dropped by closing the socket.
                        result.AsyncWaitHandle.WaitOne(timeout, true);

                        if (Connection.Connected)
                        {
                            Connection.EndConnect(result);
                        }
                        else
                        {
                            Connection.Close();
                        }

                        // Stops at the first address that yields a live connection; otherwise that
                        // socket is closed and the next address is tried.
                        if (IsConnected == true)
                            break;

                        Connection.Close();
                    }
                }
                catch (SocketException socketEx)
                {
                    // HResult = -2147467259
                    if (socketEx.HResult == -2147467259)
                    {
                        // Only a SocketException with this HResult becomes a
                        // ConnectionRefusedException for the caller; any other socket error makes
                        // Connect return false.
                        throw new ConnectionRefusedException("Die Verbindung zum AufgabenServer ist fehlgeschlagen. Bitte prüfen Sie die Verbindungseinstellungen!", _host, _port);
                    }
                    else
                        return false;
                }
                #endregion
            }
            else
            {
                #region Connection
                try
                {
                    // Neues Socket erstellen
                    Connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    IAsyncResult result = Connection.BeginConnect(ip, _port, null, null);

                    result.AsyncWaitHandle.WaitOne(timeout, true);

                    if (Connection.Connected)
                    {
                        Connection.EndConnect(result);
                    }
                    else
                    {
                        Connection.Close();
                    }
                }
                catch (SocketException socketEx)
                {
                    if (socketEx.HResult == -2147467259)
                    {
                        // In this branch, other socket errors are swallowed, and the final
                        // IsConnected check then returns false.
                        throw new ConnectionRefusedException("Die Verbindung zum AufgabenServer ist fehlgeschlagen. Bitte prüfen Sie die Verbindungseinstellungen!", _host, _port);
                    }
                }
                #endregion
            }

            // Prüfen ob wirklich verbunden ist
            if (IsConnected)
            {
                #region Register and Listen to Empfangsthread
                // Der Empfangsthread der vorigen Verbindung muss beendet sein, sonst lesen zwei Threads denselben Puffer
                if (empfangsThread != null && empfangsThread != Thread.CurrentThread)
                    empfangsThread.Join();

                // Empfangen Thread erstellen
                empfangsThread = new Thread(Empfange)
                {
                    Name = "Empfangsthread ServerConnection",
                    IsBackground = true,
                };

                // Empfangen Thread starten
                empfangsThread.Start(); 
                #endregion

                #region Protokoll Prüfung
                // Server Protokoll Version abfragen
                Version serverProtokollVersion = null;
                // The handshake blocks the caller until the server answers or timeout elapses. The
                // receive thread started above must already be running for the reply to arrive.
                using (ManualResetEvent ewh = new ManualResetEvent(false))
                {
                    // Its AnfrageId comes from the shared counter, and the handler accepts only a
                    // reply that carries the same id.
                    ClientProtokoll<ProtokollNachricht> clientProtokoll = new ClientProtokoll<ProtokollNachricht>(new ProtokollNachricht());
                    EventHandler<CustomEventArgs> protokollEmpfangen = (object sender, CustomEventArgs e) =>
                    {
                        if (e.AnfrageId == clientProtokoll.AnfrageId)
                        {
                            // A reply with the right id but another message type is ignored, which
                            // leaves the wait to time out.
                            ServerProtokoll<ProtokollNachricht> serverProtokoll = e.Nachricht as ServerProtokoll<ProtokollNachricht>;
                            if (serverProtokoll != null)
                            {
                                serverProtokollVersion = serverProtokoll.Nachricht.ProtokollVersion;
                                ewh.Set();
                            }
                        }
                    };
                    // Subscribed before sending so a fast reply cannot be missed, and removed
                    // afterwards so the handler does not outlive this call.
                    NachrichtenQueue.NachrichtReceived += protokollEmpfangen;

                    clientProtokoll.Send(Connection);

                    ewh.WaitOne(timeout);

                    NachrichtenQueue.NachrichtReceived -= protokollEmpfangen;
                }

                try
                {
                    if (serverProtokollVersion == null)
                        throw new InvalidVersionException("Die Version des Servers ist veraltet. Bitte führen Sie ein Update des AufgabenServers durch.", InvalidVersionException.OutdatedVersion.Server);
                    else if (serverProtokollVersion < ProtokollDaten.ProtokollVersion)
                        throw new InvalidVersionException("Die Version des Servers ist veraltet. Bitte führen Sie ein Update des AufgabenServers durch.", InvalidVersionException.OutdatedVersion.Server);
                    else if (serverProtokollVersion > ProtokollDaten.ProtokollVersion && !AufgabenApi.IstAufgabenplanung)
                        throw new InvalidVersionException($"Die Version der API ist veraltet.{Environment.NewLine}Ihre Version: {ProtokollDaten.ProtokollVersion}{Environment.NewLine}Server Version: {serverProtokollVersion}{Environment.NewLine}{Environment.NewLine} Bitte führen Sie ein Update der AufgabenLibrary durch.", InvalidVersionException.OutdatedVersion.Client);
                }
                catch (InvalidVersionException)
                {
                    // Socket und Empfangsthread nicht offen lassen
                    Disconnect(false);
                    // Disconnect(false) closes the socket and ends the receive loop before the
                    // version error reaches the caller; it also raises Disconnected.
                    throw;
                }
                #endregion

                OnConnected(EventArgs.Empty);
            }

            return IsConnected;
        }
        #endregion

        #region Empfange
        /// <summary>
        /// Runs on the background thread until the link drops or stop is set. Each pass drains all
        /// available bytes, then extracts at most one message, so several buffered messages take
        /// one pass each, with about 40 ms of sleep per pass. Example: with D as the delimiter, a
        /// buffer of a b D c enqueues a b and keeps c.
        /// </summary>
        private void Empfange()
        {
            System.Console.WriteLine("Empfangs ThreadID: {0}", Thread.CurrentThread.ManagedThreadId);
            // Reset at thread start because the Disconnect of a previous connection left it true.
            stop = false;

            Connection.ReceiveBufferSize = int.MaxValue;

            while (IsConnected && !stop)
            {
                // Weitere verfügbare Daten empfangen
                try
                {
                    while (Connection.Available > 0 && Connection.Connected)
                    {
                        // Alle verfügbaren Daten holen
                        int available = Math.Min(Connection.Available, int.MaxValue);
                        byte[] dataBuffer = new byte[available];
                        Connection.Receive(dataBuffer, 0, available, SocketFlags.None);

                        // Byte Array anhängen
                        bytesReceived.AddRange(dataBuffer);
                    }

                    Thread.Sleep(10);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);

                    System.IO.File.AppendAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"error.log"), ex.Message + Environment.NewLine);

                    // After a receive error, the buffered partial message is discarded, so later
                    // data is framed from a fresh buffer.
                    bytesReceived.Clear();
                }

                // Nachricht fertig geschrieben, signalisiert durch Delemiter
                if (bytesReceived.Contains(GlobaleVariabeln.Delimiter))
                {
                    // Index bestimmen
                    int delimiterIndex = bytesReceived.IndexOf(GlobaleVariabeln.Delimiter);

                    // Alle Bytes bis zum Delimiter abholen
                    byte[] nachricht = bytesReceived.GetRange(0, delimiterIndex).ToArray();

                    // Byte Array aufräumen
                    bytesReceived.RemoveRange(0, delimiterIndex + 1);

                    AufgabenApi.NachrichtenQueue.Enqueue(nachricht);
                }

                Thread.Sleep(30);
            }

            // A false stop means the loop ended because the peer went away, so Disconnect is
            // called here to raise Disconnected. After a requested Disconnect the event is not
            // raised a second time.
            if (stop == false)
            {
                Disconnect();
            }
        }
        #endregion

        #region Disconnect
        /// <summary>
        /// Closing the socket makes IsConnected false, which together with stop ends the receive
        /// loop within one pass. Disconnected is raised on whichever thread calls this, either the
        /// caller's or the receive thread.
        /// </summary>
        public void Disconnect(bool reconnect = true)
        {
            stop = true;
            Connection?.Close();
            IsSendingData = false;

            OnDisconnected(EventArgs.Empty);
        }
        #endregion

        #region Events
        protected virtual void OnConnected(EventArgs e)
        {
            Connected?.Invoke(this, e);
        }

        protected virtual void OnDisconnected(EventArgs e)
        {
            Disconnected?.Invoke(this, e);
        }
        #endregion

        #endregion
    }
}
