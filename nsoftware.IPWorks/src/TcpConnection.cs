using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace nsoftware.core
{
	/// <summary>
	/// A TCP connection. Socket completions are queued on the lock syncRoot, which a connection
	/// shares with its data connections, and run by the thread that waits in DoEvents() or
	/// PollEvents(), so every event is raised on the caller's thread. Received bytes are split into
	/// lines at the terminator set with SetLineTerminator() (none: chunks as they come) and handed
	/// to OnDataIn() while receiving is on.
	/// </summary>
	internal class TcpConnection:ConnectionBase
	{
		/// <summary>
		/// The queued work and the open connections of one lock.
		/// </summary>
		private class Shared
		{
			internal readonly Queue<Action> work = new Queue<Action>();
			internal readonly List<TcpConnection> connections = new List<TcpConnection>();
		}
		private static readonly ConditionalWeakTable<object, Shared> contexts = new ConditionalWeakTable<object, Shared>();
		internal RecordSettings recordSettings = new RecordSettings();
		internal EngineException connectionError;
		internal object ci;
		private readonly object component;
		private readonly Shared shared;
		private readonly ByteBuffer received = new ByteBuffer();
		private Socket socket;
		private bool receiving;
		private bool receivePending;
		private bool mustUseThreadPool;
		private byte[] terminator = CoreBase.EmptyBytes;
		private j2cs.JavaString remoteHost = CoreBase.EmptyText;
		private int remotePort;
		private j2cs.JavaString localHost = CoreBase.EmptyText;
		private int receiveBufferSize = 20480;
		private int sendBufferSize = 20480;
		// Values kept as given and handed on to data connections.
		private object eValue, agValue, mValue, xValue, vValue, uValue;
		private bool fValue, hValue;
		private int jValue;
		internal TcpConnection(object component, Socket socket, object context)
		{
			this.component = component;
			syncRoot = context;
			shared = contexts.GetValue(context, key => new Shared());
			if (socket != null)
			{
				lock (syncRoot)
				{
					this.socket = socket;
					shared.connections.Add(this);
				}
			}
		}
		public virtual void SetTimeout(int seconds)
		{
			base.timeoutSeconds = seconds;
		}
		public virtual int GetTimeout()
		{
			return base.timeoutSeconds;
		}
		private int Milliseconds()
		{
			return base.timeoutSeconds * 1000;
		}
		/// <summary>
		/// Raw data was sent.
		/// </summary>
		public virtual void OnDataSent(int count, byte[] data)
		{
		}
		/// <summary>
		/// The connection closed.
		/// </summary>
		public virtual void OnDisconnected()
		{
		}
		/// <summary>
		/// An error on the connection.
		/// </summary>
		public virtual void OnError(EngineException error)
		{
		}
		internal virtual void ao()
		{
		}
		/// <summary>
		/// A connect attempt ended: error is null on success.
		/// </summary>
		public virtual void OnConnected(EngineException error)
		{
		}
		/// <summary>
		/// Received data: a line without its terminator when lineEnd is true, else a chunk.
		/// </summary>
		public virtual void OnDataIn(byte[] data, bool lineEnd)
		{
		}
		/// <summary>
		/// Handles MustUseThreadPool: receives and sends then run on the thread pool.
		/// </summary>
		protected internal virtual j2cs.JavaString ApplySetting(ConfigSetting setting)
		{
			if (!setting.HasName(j2cs.JavaString.Wrap("MustUseThreadPool")))
			{
				throw new EngineException(101, j2cs.JavaString.Wrap("Unknown configuration setting."));
			}
			if (!setting.IsQuery())
			{
				mustUseThreadPool = setting.GetBoolean();
			}
			return j2cs.JavaString.Wrap(CoreBase.EmptyText + mustUseThreadPool.ToString());
		}
		/// <summary>
		/// Applies a "Name=value" setting, or queries "Name".
		/// </summary>
		internal j2cs.JavaString Config(j2cs.JavaString setting)
		{
			string text = j2cs.JavaString.Unwrap(setting);
			int equals = text.IndexOf('=');
			return (equals < 0) ? ApplySetting(new ConfigSetting(text, null)) : ApplySetting(new ConfigSetting(text.Substring(0, equals), text.Substring(equals + 1)));
		}
		/// <summary>
		/// The receive chunk size.
		/// </summary>
		public virtual void SetReceiveBufferSize(int size)
		{
			receiveBufferSize = size;
		}
		/// <summary>
		/// The send chunk size, e.g. for reading an upload.
		/// </summary>
		public virtual void SetSendBufferSize(int size)
		{
			sendBufferSize = size;
		}
		/// <summary>
		/// A connection status change: text, code and description.
		/// </summary>
		public virtual void OnConnectionStatus(j2cs.JavaString text, int code, j2cs.JavaString description, j2cs.JavaString extra)
		{
		}
		internal virtual void m()
		{
		}
		/// <summary>
		/// Aborts: closes the other connections that share the lock, which ends their transfers.
		/// </summary>
		internal void CloseOtherConnections()
		{
			lock (syncRoot)
			{
				foreach (TcpConnection connection in shared.connections.ToArray())
				{
					if (connection != this)
					{
						connection.SetConnected(false, false);
					}
				}
			}
		}
		internal void SetConnected(bool connected)
		{
			SetConnected(connected, false);
		}
		/// <summary>
		/// Connects to the remote host and port when up is true, else closes the connection.
		/// </summary>
		internal void SetConnected(bool up, bool flag)
		{
			lock (syncRoot)
			{
				if (!up)
				{
					Close();
					return;
				}
				if (socket != null)
				{
					return;
				}
				connectionError = null;
				received.Clear();
				EngineException error = null;
				try
				{
					IPAddress address = j2cs.InetAddress.GetByName(remoteHost);
					Socket connecting = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
					IAsyncResult pending = connecting.BeginConnect(address, remotePort, null, null);
					if (!pending.AsyncWaitHandle.WaitOne(Milliseconds()))
					{
						connecting.Close();
						throw new ConnectionException(301, "Timeout connecting to " + j2cs.JavaString.Unwrap(remoteHost) + ".");
					}
					connecting.EndConnect(pending);
					socket = connecting;
					shared.connections.Add(this);
				}
				catch (SocketException ex)
				{
					error = new ConnectionException(ex.ErrorCode, ex.Message);
				}
				catch (ConnectionException ex)
				{
					error = ex;
				}
				OnConnected(error);
				if (error != null)
				{
					throw error;
				}
				OnConnectionStatus(j2cs.JavaString.Wrap("Connected"), 0, j2cs.JavaString.Wrap("OK"), null);
			}
		}
		private void Close()
		{
			if (socket == null)
			{
				return;
			}
			try
			{
				socket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException)
			{
			}
			socket.Close();
			socket = null;
			receivePending = false;
			shared.connections.Remove(this);
			OnConnectionStatus(j2cs.JavaString.Wrap("Disconnected"), 0, j2cs.JavaString.Wrap("OK"), null);
			OnDisconnected();
		}
		internal bool IsConnected()
		{
			return socket != null;
		}
		/// <summary>
		/// Sends data; after raw data (mode other than 1, a line) OnDataSent() reports the count.
		/// </summary>
		internal void Send(byte[] data, int offset, int length, int mode)
		{
			lock (syncRoot)
			{
				if (socket == null)
				{
					throw new ConnectionException(32000);
				}
				try
				{
					if (mustUseThreadPool)
					{
						SendResult result = new SendResult();
						QueuedSend send = new QueuedSend(socket, data, offset, length, SocketFlags.None, done => Queue(delegate { }), result);
						ThreadPool.QueueUserWorkItem(state => send.Run());
						while (!result.completed)
						{
							DoEvents();
						}
						if (result.error != null)
						{
							throw result.error;
						}
					}
					else
					{
						socket.Send(data, offset, length, SocketFlags.None);
					}
				}
				catch (SocketException ex)
				{
					throw new ConnectionException(ex.ErrorCode, ex.Message);
				}
				catch (ObjectDisposedException)
				{
					throw new ConnectionException(32000);
				}
			}
			if (mode != 1)
			{
				OnDataSent(length, data);
			}
		}
		private void Queue(Action work)
		{
			lock (syncRoot)
			{
				shared.work.Enqueue(work);
				Monitor.PulseAll(syncRoot);
			}
		}
		/// <summary>
		/// Waits for queued socket work, then runs it. Nothing within the timeout is an error; a
		/// closed connection with nothing queued returns at once.
		/// </summary>
		internal void DoEvents()
		{
			lock (syncRoot)
			{
				if (shared.work.Count == 0 && IsConnected() && !Monitor.Wait(syncRoot, Milliseconds()))
				{
					throw new ConnectionException(301, "Timeout.");
				}
				RunQueued();
			}
		}
		/// <summary>
		/// Runs queued socket work, waiting at most the given milliseconds for some.
		/// </summary>
		internal void PollEvents(int milliseconds)
		{
			lock (syncRoot)
			{
				if (shared.work.Count == 0 && milliseconds > 0)
				{
					Monitor.Wait(syncRoot, milliseconds);
				}
				RunQueued();
			}
		}
		private void RunQueued()
		{
			while (shared.work.Count > 0)
			{
				shared.work.Dequeue()();
			}
		}
		/// <summary>
		/// Turns receiving on or off; turning it on first hands over what is already buffered.
		/// </summary>
		internal void SetReceiving(bool on)
		{
			lock (syncRoot)
			{
				receiving = on;
				if (on)
				{
					Deliver();
					Receive();
				}
			}
		}
		private void Receive()
		{
			if (socket == null || receivePending)
			{
				return;
			}
			receivePending = true;
			Socket from = socket;
			byte[] buffer = new byte[receiveBufferSize];
			AsyncCallback done = result => Queue(() => Received(from, buffer, result));
			if (mustUseThreadPool)
			{
				QueuedReceive receive = new QueuedReceive(from, buffer, 0, buffer.Length, SocketFlags.None, done, new ReceiveResult());
				ThreadPool.QueueUserWorkItem(state => receive.Run());
			}
			else
			{
				from.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, done, null);
			}
		}
		private void Received(Socket from, byte[] buffer, IAsyncResult result)
		{
			if (from != socket)
			{
				// Closed here meanwhile.
				return;
			}
			receivePending = false;
			int count = 0;
			Exception error = null;
			ReceiveResult pooled = result as ReceiveResult;
			if (pooled != null)
			{
				count = pooled.count;
				error = pooled.error;
			}
			else
			{
				try
				{
					count = from.EndReceive(result);
				}
				catch (Exception ex)
				{
					error = ex;
				}
			}
			if (error == null && count > 0)
			{
				byte[] chunk = new byte[count];
				Array.Copy(buffer, chunk, count);
				received.Append(chunk);
				Deliver();
				Receive();
				return;
			}
			// The other end closed or failed: the connection closes and what is left of the last
			// line is handed over as a chunk.
			Close();
			if (error != null)
			{
				EngineException failure = new ConnectionException((error is SocketException) ? ((SocketException)error).ErrorCode : 32000, error.Message);
				OnError(failure);
				connectionError = failure;
			}
			Deliver();
		}
		private void Deliver()
		{
			while (receiving && received.Count() > 0)
			{
				int index = (terminator.Length > 0) ? received.IndexOf(terminator) : -1;
				if (index < 0 && terminator.Length > 0 && socket != null)
				{
					// Waits for the rest of the line.
					return;
				}
				byte[] data = received.ToArray();
				if (index >= 0)
				{
					Array.Resize(ref data, index);
					received.Remove(0, index + terminator.Length);
				}
				else
				{
					received.Clear();
				}
				OnDataIn(data, index >= 0);
			}
		}
		/// <summary>
		/// Sets the line terminator of received data; empty for chunks as they come.
		/// </summary>
		internal void SetLineTerminator(byte[] lineTerminator)
		{
			terminator = lineTerminator;
		}
		internal byte[] GetLineTerminator()
		{
			return terminator;
		}
		internal int GetSendBufferSize()
		{
			return sendBufferSize;
		}
		internal int GetReceiveBufferSize()
		{
			return receiveBufferSize;
		}
		internal bool IsReceiving()
		{
			return receiving;
		}
		internal int bb()
		{
			return sendBufferSize;
		}
		internal void SetRemotePort(int port)
		{
			remotePort = port;
		}
		internal void SetRemoteHost(j2cs.JavaString host)
		{
			remoteHost = host;
		}
		internal j2cs.JavaString GetRemoteHost()
		{
			return remoteHost;
		}
		/// <summary>
		/// The local address: that of the open connection, else the one set with SetLocalHost().
		/// </summary>
		internal j2cs.JavaString GetLocalHost()
		{
			return (socket == null) ? localHost : j2cs.JavaString.Wrap(((IPEndPoint)socket.LocalEndPoint).Address.ToString());
		}
		internal void SetLocalHost(j2cs.JavaString host)
		{
			localHost = host;
		}
		internal void n()
		{
		}
		internal void ClearTransferThread()
		{
			SetTransferThread(null);
		}
		internal void e(object value)
		{
			eValue = value;
		}
		internal void f(bool value)
		{
			fValue = value;
		}
		internal void h(bool value)
		{
			hValue = value;
		}
		internal void j(int value)
		{
			jValue = value;
		}
		internal object bf()
		{
			return agValue;
		}
		internal void ag(object value)
		{
			agValue = value;
		}
		internal object be()
		{
			return mValue;
		}
		internal void m(object value)
		{
			mValue = value;
		}
		internal object a4()
		{
			return xValue;
		}
		internal void x(object value)
		{
			xValue = value;
		}
		internal object aw()
		{
			return vValue;
		}
		internal void v(object value)
		{
			vValue = value;
		}
		internal object bd()
		{
			return uValue;
		}
		internal void u(object value)
		{
			uValue = value;
		}
	}
}
