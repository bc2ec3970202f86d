/*
 * Adds reply-line reading and file transfer to the TCP connection. ReadLine() and PollLine() turn
 * receiving on and pump the shared event queue until OnDataIn() sets replyLine. Lines that arrive
 * in pieces are gathered in lineBuffer and split by TakeLine(). Write() sends either on the socket
 * or to a given output stream. Each raw, non-line write adds its count to bytesSent and is
 * reported through OnTransfer(). Uploads read the local file from offset bytesSent in
 * send-buffer-sized chunks. Downloads go through OpenOutputFile(), WriteToFile() and
 * CloseOutputFile(); WriteToFile() does nothing until a file is open.
 */
using System.IO;
using System.Net.Sockets;

namespace nsoftware.core
{
	internal class TransferConnection:TcpConnection
	{
		private ByteBuffer lineBuffer = new ByteBuffer();
		/// <summary>
		/// The last line taken; null while a read is still waiting for one.
		/// </summary>
		protected internal j2cs.JavaString replyLine = null;
		protected internal j2cs.JavaString localFile = j2cs.JavaString.Wrap("");
		protected internal j2cs.JavaString h = j2cs.JavaString.Wrap("");
		private j2cs.RandomAccessFile outputFile = null;
		/// <summary>
		/// Counts the bytes sent, and is also the file offset from which an upload starts.
		/// </summary>
		internal long bytesSent;
		protected internal bool useUtf8 = false;
		protected internal int k = 0;
		public override void SetTimeout(int seconds)
		{
			// The cap keeps Milliseconds() within int range: 2147482 * 1000 = 2,147,482,000. A
			// value of 0 is stored as 2147483, which GetTimeout() reports back as 0, and -1 is
			// stored as a zero-millisecond wait.
			if (seconds >= 2147483)
			{
				seconds = 2147482;
			}
			else
			{
				if (seconds == 0)
				{
					seconds = 2147483;
				}
				else
				{
					if (seconds == -1)
					{
						seconds = 0;
					}
				}
			}
			base.SetTimeout(seconds);
		}
		public override int GetTimeout()
		{
			// Reports 0 when the stored timeout is the no-timeout marker, undoing the mapping in
			// SetTimeout.
			return ((base.GetTimeout() == 2147483) ? 0 : timeoutSeconds);
		}
		internal TransferConnection(object component, object context):this(component, null, context)
		{
		}
		internal TransferConnection(object component, Socket socket, object context):base(component, socket, context)
		{
			this.SetTimeout(60);
			base.f(true);
		}
		public j2cs.JavaString GetReplyLine()
		{
			return replyLine;
		}
		public virtual j2cs.JavaString GetLocalFile()
		{
			return localFile;
		}
		public virtual void SetLocalFile(j2cs.JavaString fileName)
		{
			lock (base.syncRoot)
			{
				localFile = Latin1Text.ToLocalFileName(fileName);
			}
		}
		internal void n()
		{
			base.n();
		}
		internal void SendAndReadLine(j2cs.JavaString command, j2cs.JavaString parameter)
		{
			if (command != null)
			{
				this.WriteLine(j2cs.JavaString.Concat(command, parameter));
			}
			this.ReadLine();
		}
		internal void WriteLine(j2cs.JavaString line)
		{
			this.WriteLine(line, null);
		}
		internal void WriteLine(j2cs.JavaString line, j2cs.OutputStream stream)
		{
			// Mode 1 marks a line, so commands are not counted in bytesSent or reported through
			// OnTransfer().
			this.Write(Utf8Text.ToBytes(line), 1, stream);
		}
		internal void Write(byte[] data, int mode, j2cs.OutputStream stream)
		{
			this.Write(data, 0, data.Length, mode, stream);
		}
		internal void Write(byte[] data, int offset, int length, int mode, j2cs.OutputStream stream)
		{
			// With a stream, the data goes to it instead of the socket, but it is still counted
			// through OnDataSent() unless it is a line.
			if (stream != null)
			{
				try
				{
					stream.Write(data, offset, length);
					if (mode != 1)
					{
						this.OnDataSent(length, data);
					}
				}
				catch (IOException ex)
				{
					throw new TransferException(304, j2cs.JavaString.Wrap(ex.Message));
				}
			}
			else
			{
				this.Send(data, offset, length, mode);
			}
		}
		internal void Connect()
		{
			lock (base.syncRoot)
			{
				// Already connected; nothing to do.
				if (this.IsConnected())
				{
					return;
				}
				// Stops delivery and drops any partial reply left from an earlier connection, so
				// that leftover is not taken as the first reply of the new connection.
				this.SetReceiving(false);
				this.lineBuffer.Clear();
				base.SetConnected(true, true);
			}
		}
		/// <summary>
		/// Pumps queued socket work until the other end closes; the received data reaches
		/// OnDataIn() along the way.
		/// </summary>
		internal void ReceiveUntilClosed()
		{
			lock (base.syncRoot)
			{
				this.SetReceiving(true);
				do
				{
					this.DoEvents();
				}
				while (this.IsConnected());
			}
		}
		protected internal virtual void OpenOutputFile(long position)
		{
			try
			{
				// Seeking to the resume position and then truncating there discards anything past
				// it; position 0 leaves an empty file.
				this.outputFile = new j2cs.RandomAccessFile(localFile, j2cs.JavaString.Wrap("w"));
				this.outputFile.Seek(position);
				this.outputFile.SetLength(position);
			}
			catch (IOException)
			{
				throw new TransferException(304, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Cannot open/write file \""), localFile), j2cs.JavaString.Wrap("\".")));
			}
		}
		protected internal void WriteToFile(byte[] data, byte[] suffix)
		{
			if (outputFile != null)
			{
				try
				{
					outputFile.Write(data);
					if (suffix.Length > 0)
					{
						outputFile.Write(suffix);
					}
				}
				catch (IOException)
				{
					// The file is closed before throwing, so a failed download does not keep the
					// handle open.
					CloseOutputFile();
					throw new TransferException(304, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Cannot write file \""), localFile), j2cs.JavaString.Wrap("\".")));
				}
			}
		}
		internal void SendFile(int mode, bool option)
		{
			try
			{
				// The caller must set bytesSent to the resume offset first (0 for a whole file).
				// Because OnDataSent() keeps adding to it, the OnTransfer() totals include the
				// skipped bytes. A failure to open or seek the file becomes error 303.
				j2cs.RandomAccessFile inputFile = new j2cs.RandomAccessFile(localFile, j2cs.JavaString.Wrap("r"));
				// Upload resumes from bytesSent, the byte count already sent.
				inputFile.Seek(bytesSent);
				this.SendFile(inputFile, mode, null);
			}
			catch (IOException)
			{
				throw new TransferException(303, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Cannot open file \""), localFile), j2cs.JavaString.Wrap("\".")));
			}
		}
		private void SendFile(j2cs.RandomAccessFile inputFile, int mode, j2cs.FileOutputStream stream)
		{
			// The checked cast throws OverflowException for a negative send buffer size instead of
			// allocating.
			byte[] buffer = new byte[checked((uint)this.GetSendBufferSize())];
			try
			{
				while (true)
				{
					int count;
					try
					{
						count = inputFile.Read(buffer);
					}
					catch (IOException ex)
					{
						throw new TransferException(305, j2cs.JavaString.Wrap(ex.Message));
					}
					// The file's Read returns -1 at end of file, which ends the upload; its
					// finally block still closes the file.
					if (count == -1)
					{
						return;
					}
					this.Write(buffer, 0, count, mode, stream);
					lock (base.syncRoot)
					{
						// Runs any queued socket work without waiting, so replies and events are
						// handled between chunks of a long upload.
						base.PollEvents(0);
					}
				}
			}
			finally
			{
				try
				{
					inputFile.Close();
				}
				catch (IOException)
				{
				}
			}
		}
		protected internal void CloseOutputFile()
		{
			if (outputFile != null)
			{
				try
				{
					outputFile.Close();
				}
				catch (IOException)
				{
				}
			}
			outputFile = null;
		}
		internal bool TakeLine()
		{
			int index = -1;
			int terminatorLength = 0;
			// With a terminator, a line ends at its first match; without one, a line is a fixed
			// count of GetReceiveBufferSize() bytes once that many are buffered.
			byte[] terminator = this.GetLineTerminator();
			// For example, with a CRLF terminator and a buffer holding "226 OK\r\nX", the index is
			// 6, replyLine becomes "226 OK", 8 bytes are removed and "X" stays buffered. With no
			// terminator and the default size of 20480, a buffer of 30000 bytes yields its first
			// 20480 bytes.
			if (terminator.Length > 0)
			{
				index = lineBuffer.IndexOf(terminator);
				terminatorLength = terminator.Length;
			}
			else if (this.GetReceiveBufferSize() <= lineBuffer.Count())
			{
				index = this.GetReceiveBufferSize();
			}
			if (index != -1)
			{
				byte[] data = lineBuffer.ToArray();
				if (useUtf8)
				{
					replyLine = Utf8Text.ToText(data, 0, index);
				}
				else
				{
					replyLine = Latin1Text.ToText(data, 0, index);
				}
				lineBuffer.Remove(0, index + terminatorLength);
				return true;
			}
			else
			{
				return false;
			}
		}
		internal virtual void ReadLine()
		{
			lock (base.syncRoot)
			{
				// An error stored when the socket failed is thrown again on every later read.
				if (this.connectionError != null)
				{
					throw this.connectionError;
				}
				replyLine = null;
				if (lineBuffer.Count() > 0 && this.TakeLine())
				{
					return;
				}
				this.SetReceiving(true);
				while (replyLine == null)
				{
					// If the connection closes before a line arrives, the stored error is thrown,
					// or else error 32000 ("Connection closed.").
					if (!this.IsConnected())
					{
						throw ((this.connectionError == null) ? new ConnectionException(32000) : this.connectionError);
					}
					this.DoEvents();
				}
			}
		}
		internal virtual void PollLine()
		{
			lock (base.syncRoot)
			{
				if (this.connectionError != null)
				{
					throw this.connectionError;
				}
				replyLine = null;
				if (lineBuffer.Count() > 0 && this.TakeLine())
				{
					return;
				}
				this.SetReceiving(true);
				// Polls once without blocking-wait; replyLine stays null if no line is ready.
				base.PollEvents(0);
				this.SetReceiving(false);
			}
		}
		public override void OnDataIn(byte[] data, bool lineEnd)
		{
			// Fast path: a complete line with nothing buffered is decoded directly, without
			// copying it through lineBuffer.
			if (lineBuffer.Count() == 0 && lineEnd != false)
			{
				if (useUtf8)
				{
					replyLine = Utf8Text.ToText(data);
				}
				else
				{
					replyLine = Latin1Text.ToText(data);
				}
			}
			else
			{
				lineBuffer.Append(data);
				if (lineEnd)
				{
					// Adds CRLF back after a complete line, so TakeLine() can split at it when
					// that is the line terminator.
					lineBuffer.AppendTerminator(CoreBase.CrLfBytes);
				}
				if (!this.TakeLine())
				{
					return;
				}
			}
			// Once a line is ready, delivery stops so that later lines stay buffered for the next
			// read. NotifyAll then wakes any thread waiting on the shared lock.
			this.SetReceiving(false);
			j2cs.JavaObject.NotifyAll(base.syncRoot);
		}
		public override void OnDataSent(int count, byte[] data)
		{
			// After a connection error, further sends are neither counted nor reported.
			if (this.connectionError == null)
			{
				bytesSent += count;
				this.OnTransfer(bytesSent, data);
			}
		}
		public override void OnDisconnected()
		{
			// Wakes any waiting reads so they check IsConnected() again and stop instead of
			// waiting out the timeout.
			j2cs.JavaObject.NotifyAll(base.syncRoot);
		}
		public override void OnError(EngineException error)
		{
		}
		public virtual void OnTransfer(long total, byte[] data)
		{
		}

		protected internal static byte[] SpaceBytes = Latin1Text.ToBytes(j2cs.JavaString.Wrap(" "));
		protected internal static byte[] DashBytes = Latin1Text.ToBytes(j2cs.JavaString.Wrap("-"));
		protected internal static bool fm = true;
		protected internal static bool fo = false;
	}
}
