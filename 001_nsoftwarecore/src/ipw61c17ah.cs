using System;
using System.IO;
using System.Net.Sockets;

namespace nsoftware.core
{
	internal class ipw61c17ah:ipw61c17i
	{
		private ipw61c17o lineBuffer = new ipw61c17o();
		protected internal j2cs.JavaString f = null;
		protected internal j2cs.JavaString g = j2cs.JavaString.Wrap("");
		protected internal j2cs.JavaString h = j2cs.JavaString.Wrap("");
		private j2cs.RandomAccessFile outputFile = null;
		internal long l;
		protected internal bool j = false;
		protected internal int k = 0;
		public override void ah(int seconds)
		{
			// Seconds are capped at 2147482 so 2147483 stays free as the marker for "no timeout"
			// (set from 0); -1 maps to 0.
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
			base.ah(seconds);
		}
		public override int ai()
		{
			// Reports 0 when the stored timeout is the no-timeout marker, undoing the mapping in
			// ah.
			return ((base.ai() == 2147483) ? 0 : ((ipw61c17ag)this).c);
		}
		internal ipw61c17ah(object component, object context):this(component, (Socket)null, context)
		{
		}
		internal ipw61c17ah(object component, Socket socket, object context):base(component, socket, context)
		{
			// New connections default to a 60 second timeout.
			this.ah(60);
			base.f(true);
		}
		public j2cs.JavaString @as()
		{
			return f;
		}
		public virtual j2cs.JavaString at()
		{
			return g;
		}
		public virtual void s(j2cs.JavaString fileName)
		{
			lock (base.s)
			{
				g = ipw61c17e.c(fileName);
			}
		}
		internal void n()
		{
			base.n();
		}
		internal void a(j2cs.JavaString command, j2cs.JavaString parameter)
		{
			if (command != null)
			{
				this.r(j2cs.JavaString.Concat(command, parameter));
			}
			// Always waits for a reply line, even when no command is sent.
			this.d();
		}
		internal void r(j2cs.JavaString line)
		{
			this.a(line, (j2cs.OutputStream)null);
		}
		internal void a(j2cs.JavaString line, j2cs.OutputStream stream)
		{
			this.a(q.d(line), 1, stream);
		}
		internal void a(byte[] data, int mode, j2cs.OutputStream stream)
		{
			this.a(data, 0, data.Length, mode, stream);
		}
		internal void a(byte[] data, int offset, int length, int mode, j2cs.OutputStream stream)
		{
			if (stream != null)
			{
				try
				{
					stream.Write(data, offset, length);
					// Mode 1 is line output; only raw data counts toward the transferred byte
					// total.
					if (mode != 1)
					{
						this.aj(length, data);
					}
				}
				catch (IOException ex)
				{
					// Stream write failures surface as error 304 with the IO message.
					throw new ipw61c17b(304, j2cs.JavaString.Wrap(((Exception)ex).Message));
				}
			}
			else
			{
				this.a(data, offset, length, mode);
			}
		}
		internal void aq()
		{
			lock (base.s)
			{
				// Already stopped receiving; nothing to reset.
				if (this.a2())
				{
					return;
				}
				this.i(false);
				this.lineBuffer.b();
				base.a(true, true);
			}
		}
		internal void au()
		{
			lock (base.s)
			{
				this.i(true);
				// Keeps processing events until the connection reports it is no longer active, so
				// all pending data is drained.
				do
				{
					this.bh();
				}
				while (this.a2());
			}
		}
		protected internal virtual void a(long position)
		{
			try
			{
				this.outputFile = new j2cs.RandomAccessFile(g, j2cs.JavaString.Wrap("w"));
				// Positions the output file at the resume offset before writing.
				this.outputFile.Seek(position);
				this.outputFile.SetLength(position);
			}
			catch (IOException)
			{
				throw new ipw61c17b(304, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Cannot open/write file \""), g), j2cs.JavaString.Wrap("\".")));
			}
		}
		protected internal void a(byte[] data, byte[] suffix)
		{
			if (outputFile != null)
			{
				try
				{
					outputFile.Write(data);
					// A suffix is written only when non-empty, e.g. a line terminator after a text
					// line.
					if (suffix.Length > 0)
					{
						outputFile.Write(suffix);
					}
				}
				catch (IOException)
				{
					// Closes the file before reporting, so a write error never leaves it open.
					ar();
					throw new ipw61c17b(304, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Cannot write file \""), g), j2cs.JavaString.Wrap("\".")));
				}
			}
		}
		internal void a(int mode, bool option)
		{
			try
			{
				j2cs.RandomAccessFile inputFile = new j2cs.RandomAccessFile(g, j2cs.JavaString.Wrap("r"));
				// Upload resumes from l, the byte count already sent.
				inputFile.Seek(l);
				this.a(inputFile, mode, (j2cs.FileOutputStream)null);
			}
			catch (IOException)
			{
				throw new ipw61c17b(303, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Cannot open file \""), g), j2cs.JavaString.Wrap("\".")));
			}
		}
		private void a(j2cs.RandomAccessFile inputFile, int mode, j2cs.FileOutputStream stream)
		{
			// The checked cast throws on a negative buffer size instead of allocating a huge
			// array.
			byte[] buffer = new byte[checked((uint)this.a7())];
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
						throw new ipw61c17b(305, j2cs.JavaString.Wrap(((Exception)ex).Message));
					}
					// -1 marks end of file; the finally block still closes the input.
					if (count == -1)
					{
						return;
					}
					this.a(buffer, 0, count, mode, (j2cs.OutputStream)stream);
					lock (base.s)
					{
						// Lets pending socket events run between chunks.
						base.l(0);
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
		protected internal void ar()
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
		internal bool ap()
		{
			int index = -1;
			int terminatorLength = 0;
			// With a terminator, a line ends at its first match; without one, a line is a fixed
			// count of a9() bytes once that many are buffered.
			byte[] terminator = this.a1();
			if (terminator.Length > 0)
			{
				index = lineBuffer.c(terminator);
				terminatorLength = terminator.Length;
			}
			else if (this.a9() <= lineBuffer.a())
			{
				index = this.a9();
			}
			if (index != -1)
			{
				byte[] data = lineBuffer.c();
				if (j)
				{
					f = q.d(data, 0, index);
				}
				else
				{
					f = ipw61c17e.a(data, 0, index);
				}
				// Drops the line and its terminator, e.g. index 5 with a 2 byte terminator removes
				// 7 bytes.
				lineBuffer.a(0, index + terminatorLength);
				return true;
			}
			else
			{
				return false;
			}
		}
		internal virtual void d()
		{
			lock (base.s)
			{
				// A stored connection error is rethrown before any wait.
				if (this.cg != null)
				{
					throw this.cg;
				}
				f = null;
				// A complete line already buffered is returned without waiting.
				if (lineBuffer.a() > 0 && this.ap())
				{
					return;
				}
				this.i(true);
				while (f == null)
				{
					if (!this.a2())
					{
						// Connection closed before a line arrived: throw the stored error, or
						// 32000 if none.
						throw ((this.cg == null) ? new ipw61c17j(32000) : this.cg);
					}
					this.bh();
				}
			}
		}
		internal virtual void an()
		{
			lock (base.s)
			{
				if (this.cg != null)
				{
					throw this.cg;
				}
				f = null;
				if (lineBuffer.a() > 0 && this.ap())
				{
					return;
				}
				this.i(true);
				// Polls once without blocking-wait; f stays null if no line is ready.
				base.l(0);
				this.i(false);
			}
		}
		public override void aq(byte[] data, bool lineEnd)
		{
			// A whole line with nothing buffered is used directly, skipping the buffer.
			if (lineBuffer.a() == 0 && lineEnd != false)
			{
				if (j)
				{
					f = q.f(data);
				}
				else
				{
					f = ipw61c17e.a(data);
				}
			}
			else
			{
				lineBuffer.b(data);
				if (lineEnd)
				{
					lineBuffer.d(ipw61c17aq.k);
				}
				// Incomplete line: keep buffering and do not wake the waiting reader.
				if (!this.ap())
				{
					return;
				}
			}
			this.i(false);
			j2cs.JavaObject.NotifyAll(base.s);
		}
		public override void aj(int count, byte[] data)
		{
			if (this.cg == null)
			{
				// Total is counted only while no error is set.
				l += (long)count;
				this.ar(l, data);
			}
		}
		public override void ak()
		{
			j2cs.JavaObject.NotifyAll(base.s);
		}
		public override void al(ipw61c17x error)
		{
		}
		public virtual void ar(long total, byte[] data)
		{
		}

		protected internal static byte[] fn = ipw61c17e.a(j2cs.JavaString.Wrap(" "));
		protected internal static byte[] fl = ipw61c17e.a(j2cs.JavaString.Wrap("-"));
		protected internal static bool fm = true;
		protected internal static bool fo = false;
	}
}
