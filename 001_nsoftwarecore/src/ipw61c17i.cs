using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace nsoftware.core
{
	/// <summary>
	/// A TCP connection. Socket completions are queued on the lock s, which a connection shares
	/// with its data connections, and run by the thread that waits in bh() or l(), so every event
	/// is raised on the caller's thread. Received bytes are split into lines at the terminator set
	/// with d(byte[]) (none: chunks as they come) and handed to aq() while receiving is on.
	/// </summary>
	internal class ipw61c17i:ipw61c17ag
	{
		/// <summary>
		/// The queued work and the open connections of one lock.
		/// </summary>
		private class Shared
		{
			internal readonly Queue<Action> work = new Queue<Action>();
			internal readonly List<ipw61c17i> connections = new List<ipw61c17i>();
		}
		private static readonly ConditionalWeakTable<object, Shared> contexts = new ConditionalWeakTable<object, Shared>();
		internal ipw61c17f r = new ipw61c17f();
		internal ipw61c17x cg;
		internal object ci;
		private readonly object component;
		private readonly Shared shared;
		private readonly ipw61c17o received = new ipw61c17o();
		private Socket socket;
		private bool receiving;
		private bool receivePending;
		private bool mustUseThreadPool;
		private byte[] terminator = ipw61c17aq.b;
		private j2cs.JavaString remoteHost = ipw61c17aq.d;
		private int remotePort;
		private j2cs.JavaString localHost = ipw61c17aq.d;
		private int receiveBufferSize = 20480;
		private int sendBufferSize = 20480;
		// Values kept as given and handed on to data connections.
		private object eValue, agValue, mValue, xValue, vValue, uValue;
		private bool fValue, hValue;
		private int jValue;
		internal ipw61c17i(object component, Socket socket, object context)
		{
			this.component = component;
			s = context;
			shared = contexts.GetValue(context, key => new Shared());
			if (socket != null)
			{
				lock (s)
				{
					this.socket = socket;
					shared.connections.Add(this);
				}
			}
		}
		public virtual void ah(int seconds)
		{
			base.c = seconds;
		}
		public virtual int ai()
		{
			return base.c;
		}
		private int Milliseconds()
		{
			return base.c * 1000;
		}
		/// <summary>
		/// Raw data was sent.
		/// </summary>
		public virtual void aj(int count, byte[] data)
		{
		}
		/// <summary>
		/// The connection closed.
		/// </summary>
		public virtual void ak()
		{
		}
		/// <summary>
		/// An error on the connection.
		/// </summary>
		public virtual void al(ipw61c17x error)
		{
		}
		internal virtual void ao()
		{
		}
		/// <summary>
		/// A connect attempt ended: error is null on success.
		/// </summary>
		public virtual void ap(ipw61c17x error)
		{
		}
		/// <summary>
		/// Received data: a line without its terminator when lineEnd is true, else a chunk.
		/// </summary>
		public virtual void aq(byte[] data, bool lineEnd)
		{
		}
		/// <summary>
		/// Handles MustUseThreadPool: receives and sends then run on the thread pool.
		/// </summary>
		protected internal virtual j2cs.JavaString am(ipw61c17ab setting)
		{
			if (!setting.a(j2cs.JavaString.Wrap("MustUseThreadPool")))
			{
				throw new ipw61c17x(101, j2cs.JavaString.Wrap("Unknown configuration setting."));
			}
			if (!setting.a())
			{
				mustUseThreadPool = setting.d();
			}
			return j2cs.JavaString.Wrap(ipw61c17aq.d + mustUseThreadPool.ToString());
		}
		/// <summary>
		/// Applies a "Name=value" setting, or queries "Name".
		/// </summary>
		internal j2cs.JavaString z(j2cs.JavaString setting)
		{
			string text = j2cs.JavaString.Unwrap(setting);
			int equals = text.IndexOf('=');
			return (equals < 0) ? am(new ipw61c17ab(text, null)) : am(new ipw61c17ab(text.Substring(0, equals), text.Substring(equals + 1)));
		}
		/// <summary>
		/// The receive chunk size.
		/// </summary>
		public virtual void b(int size)
		{
			receiveBufferSize = size;
		}
		/// <summary>
		/// The send chunk size, e.g. for reading an upload.
		/// </summary>
		public virtual void c(int size)
		{
			sendBufferSize = size;
		}
		/// <summary>
		/// A connection status change: text, code and description.
		/// </summary>
		public virtual void e(j2cs.JavaString text, int code, j2cs.JavaString description, j2cs.JavaString extra)
		{
		}
		internal virtual void m()
		{
		}
		/// <summary>
		/// Aborts: closes the other connections that share the lock, which ends their transfers.
		/// </summary>
		internal void a()
		{
			lock (s)
			{
				foreach (ipw61c17i connection in shared.connections.ToArray())
				{
					if (connection != this)
					{
						connection.a(false, false);
					}
				}
			}
		}
		internal void a(bool connected)
		{
			a(connected, false);
		}
		/// <summary>
		/// Connects to the remote host and port when up is true, else closes the connection.
		/// </summary>
		internal void a(bool up, bool flag)
		{
			lock (s)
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
				cg = null;
				received.b();
				ipw61c17x error = null;
				try
				{
					IPAddress address = j2cs.InetAddress.GetByName(remoteHost);
					Socket connecting = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
					IAsyncResult pending = connecting.BeginConnect(address, remotePort, null, null);
					if (!pending.AsyncWaitHandle.WaitOne(Milliseconds()))
					{
						connecting.Close();
						throw new ipw61c17j(301, "Timeout connecting to " + j2cs.JavaString.Unwrap(remoteHost) + ".");
					}
					connecting.EndConnect(pending);
					socket = connecting;
					shared.connections.Add(this);
				}
				catch (SocketException ex)
				{
					error = new ipw61c17j(ex.ErrorCode, ex.Message);
				}
				catch (ipw61c17j ex)
				{
					error = ex;
				}
				ap(error);
				if (error != null)
				{
					throw error;
				}
				e(j2cs.JavaString.Wrap("Connected"), 0, j2cs.JavaString.Wrap("OK"), null);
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
			e(j2cs.JavaString.Wrap("Disconnected"), 0, j2cs.JavaString.Wrap("OK"), null);
			ak();
		}
		internal bool a2()
		{
			return socket != null;
		}
		/// <summary>
		/// Sends data; after raw data (mode other than 1, a line) aj() reports the count.
		/// </summary>
		internal void a(byte[] data, int offset, int length, int mode)
		{
			lock (s)
			{
				if (socket == null)
				{
					throw new ipw61c17j(32000);
				}
				try
				{
					if (mustUseThreadPool)
					{
						ipw61c17m result = new ipw61c17m();
						ipw61c17ar send = new ipw61c17ar(socket, data, offset, length, SocketFlags.None, done => Queue(delegate { }), result);
						ThreadPool.QueueUserWorkItem(state => send.a());
						while (!result.c)
						{
							bh();
						}
						if (result.b != null)
						{
							throw result.b;
						}
					}
					else
					{
						socket.Send(data, offset, length, SocketFlags.None);
					}
				}
				catch (SocketException ex)
				{
					throw new ipw61c17j(ex.ErrorCode, ex.Message);
				}
				catch (ObjectDisposedException)
				{
					throw new ipw61c17j(32000);
				}
			}
			if (mode != 1)
			{
				aj(length, data);
			}
		}
		private void Queue(Action work)
		{
			lock (s)
			{
				shared.work.Enqueue(work);
				Monitor.PulseAll(s);
			}
		}
		/// <summary>
		/// Waits for queued socket work, then runs it. Nothing within the timeout is an error; a
		/// closed connection with nothing queued returns at once.
		/// </summary>
		internal void bh()
		{
			lock (s)
			{
				if (shared.work.Count == 0 && a2() && !Monitor.Wait(s, Milliseconds()))
				{
					throw new ipw61c17j(301, "Timeout.");
				}
				RunQueued();
			}
		}
		/// <summary>
		/// Runs queued socket work, waiting at most the given milliseconds for some.
		/// </summary>
		internal void l(int milliseconds)
		{
			lock (s)
			{
				if (shared.work.Count == 0 && milliseconds > 0)
				{
					Monitor.Wait(s, milliseconds);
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
		internal void i(bool on)
		{
			lock (s)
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
				ipw61c17an receive = new ipw61c17an(from, buffer, 0, buffer.Length, SocketFlags.None, done, new ipw61c17q());
				ThreadPool.QueueUserWorkItem(state => receive.a());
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
			ipw61c17q pooled = result as ipw61c17q;
			if (pooled != null)
			{
				count = pooled.a;
				error = pooled.b;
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
				received.b(chunk);
				Deliver();
				Receive();
				return;
			}
			// The other end closed or failed: the connection closes and what is left of the last
			// line is handed over as a chunk.
			Close();
			if (error != null)
			{
				ipw61c17x failure = new ipw61c17j((error is SocketException) ? ((SocketException)error).ErrorCode : 32000, error.Message);
				al(failure);
				cg = failure;
			}
			Deliver();
		}
		private void Deliver()
		{
			while (receiving && received.a() > 0)
			{
				int index = (terminator.Length > 0) ? received.c(terminator) : -1;
				if (index < 0 && terminator.Length > 0 && socket != null)
				{
					// Waits for the rest of the line.
					return;
				}
				byte[] data = received.c();
				if (index >= 0)
				{
					Array.Resize(ref data, index);
					received.a(0, index + terminator.Length);
				}
				else
				{
					received.b();
				}
				aq(data, index >= 0);
			}
		}
		/// <summary>
		/// Sets the line terminator of received data; empty for chunks as they come.
		/// </summary>
		internal void d(byte[] lineTerminator)
		{
			terminator = lineTerminator;
		}
		internal byte[] a1()
		{
			return terminator;
		}
		internal int a7()
		{
			return sendBufferSize;
		}
		internal int a9()
		{
			return receiveBufferSize;
		}
		internal bool ba()
		{
			return receiving;
		}
		internal int bb()
		{
			return sendBufferSize;
		}
		internal void k(int port)
		{
			remotePort = port;
		}
		internal void w(j2cs.JavaString host)
		{
			remoteHost = host;
		}
		internal j2cs.JavaString a5()
		{
			return remoteHost;
		}
		/// <summary>
		/// The local address: that of the open connection, else the one set with t().
		/// </summary>
		internal j2cs.JavaString ax()
		{
			return (socket == null) ? localHost : j2cs.JavaString.Wrap(((IPEndPoint)socket.LocalEndPoint).Address.ToString());
		}
		internal void t(j2cs.JavaString host)
		{
			localHost = host;
		}
		internal void n()
		{
		}
		internal void y()
		{
			a((Thread)null);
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
