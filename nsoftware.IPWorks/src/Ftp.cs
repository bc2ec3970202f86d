/*
 * Exposes the FTP engine as a public class that works with plain strings and events. Each property
 * and method converts strings to and from the engine's text type, treating null as null in both
 * directions. The engine calls back through the explicit IFtpEvents methods. Three of those calls
 * become public events that carry only part of the data: the running byte total, the protocol line
 * text and the listed file name. Raise() runs each handler on the thread of InvokeThrough when
 * that control reports InvokeRequired, so form handlers may update controls.
 */
using System;
using System.Windows.Forms;
using nsoftware.core;

namespace nsoftware.IPWorks
{
	public enum FtpTransferModes
	{
		tmDefault,
		tmASCII,
		tmBinary
	}

	public class FtpTransferEventArgs : EventArgs
	{
		public long BytesTransferred;
	}

	public class FtpPITrailEventArgs : EventArgs
	{
		public string Message;
	}

	public class FtpDirListEventArgs : EventArgs
	{
		public string FileName;
	}

	/// <summary>
	/// The public face of the FTP engine: each member hands on to FtpClient, which raises its
	/// events back through IFtpEvents.
	/// </summary>
	public class Ftp : IFtpEvents
	{
		public delegate void OnTransferHandler(object sender, FtpTransferEventArgs e);
		public delegate void OnPITrailHandler(object sender, FtpPITrailEventArgs e);
		public delegate void OnDirListHandler(object sender, FtpDirListEventArgs e);

		public event OnTransferHandler OnTransfer;
		public event OnPITrailHandler OnPITrail;
		public event OnDirListHandler OnDirList;

		private readonly FtpClient engine;
		private readonly string runtimeLicense;

		public Ftp(string runtimeLicense)
		{
			this.runtimeLicense = runtimeLicense;
			engine = new FtpClient(this, new object());
		}

		/// <summary>
		/// Events are raised through this control's Invoke when it is called from another thread.
		/// </summary>
		public Control InvokeThrough { get; set; }

		public string User
		{
			get { return Text(engine.GetUser()); }
			set { engine.SetUser(Wrap(value)); }
		}

		public string Password
		{
			get { return Text(engine.GetPassword()); }
			set { engine.SetPassword(Wrap(value)); }
		}

		public string RemoteHost
		{
			get { return Text(engine.GetRemoteHost()); }
			set { engine.SetRemoteHost(Wrap(value)); }
		}

		/// <summary>Setting it sends CWD when connected; reading it sends PWD.</summary>
		public string RemotePath
		{
			get { return Text(engine.GetRemotePath()); }
			set { engine.SetRemotePath(Wrap(value)); }
		}

		public string RemoteFile
		{
			get { return Text(engine.GetRemoteFile()); }
			set { engine.SetRemoteFile(Wrap(value)); }
		}

		public string LocalFile
		{
			get { return Text(engine.GetLocalFile()); }
			set { engine.SetLocalFile(Wrap(value)); }
		}

		public FtpTransferModes TransferMode
		{
			// The engine's integer maps to the enum by position (tmDefault 0, tmASCII 1, tmBinary
			// 2); any other integer casts without error to an unnamed enum value.
			get { return (FtpTransferModes)engine.GetTransferMode(); }
			set { engine.SetTransferMode((int)value); }
		}

		public bool Overwrite
		{
			get { return engine.GetOverwrite(); }
			set { engine.SetOverwrite(value); }
		}

		public void Logon()
		{
			engine.Logon();
		}

		public void Logoff()
		{
			engine.Logoff();
		}

		public void Download()
		{
			engine.Download();
		}

		public void Upload()
		{
			engine.Upload();
		}

		public void DeleteFile(string fileName)
		{
			engine.DeleteFile(Wrap(fileName));
		}

		public void RenameFile(string newName)
		{
			engine.RenameFile(Wrap(newName));
		}

		public void ListDirectory()
		{
			engine.ListDirectory();
		}

		public void Abort()
		{
			engine.Abort();
		}

		private static core.j2cs.JavaString Wrap(string value)
		{
			return value == null ? null : core.j2cs.JavaString.Wrap(value);
		}

		private static string Text(core.j2cs.JavaString value)
		{
			return value == null ? null : core.j2cs.JavaString.Unwrap(value);
		}

		/// <summary>
		/// The handler is passed in only to check for subscribers; the call itself reads the event
		/// again.
		/// </summary>
		private void Raise(Delegate handler, Action call)
		{
			if (handler == null)
			{
				return;
			}
			// Control.Invoke is synchronous, so the engine's thread waits until the handler has
			// finished on the UI thread; without InvokeThrough, handlers run on whichever thread
			// the engine calls from.
			if (InvokeThrough != null && InvokeThrough.InvokeRequired)
			{
				InvokeThrough.Invoke(call);
			}
			else
			{
				call();
			}
		}

		void IFtpEvents.OnPITrail(int direction, core.j2cs.JavaString line)
		{
			// The direction is dropped, so sent, received and client-message lines all raise the
			// same event.
			Raise(OnPITrail, () => OnPITrail(this, new FtpPITrailEventArgs { Message = Text(line) }));
		}

		void IFtpEvents.OnTransfer(long total, byte[] data)
		{
			// BytesTransferred is the running total for the transfer rather than the size of this
			// chunk; the data bytes themselves are not passed on.
			Raise(OnTransfer, () => OnTransfer(this, new FtpTransferEventArgs { BytesTransferred = total }));
		}

		void IFtpEvents.OnDirList(core.j2cs.JavaString line, core.j2cs.JavaString name, bool isDir, long size, core.j2cs.JavaString time)
		{
			// Only the name is passed on; the directory flag, size, time and raw listing line are
			// dropped.
			Raise(OnDirList, () => OnDirList(this, new FtpDirListEventArgs { FileName = Text(name) }));
		}

		// Start and end of a transfer, errors and connection status have no public event.
		void IFtpEvents.OnStartTransfer()
		{
		}

		void IFtpEvents.OnEndTransfer()
		{
		}

		void IFtpEvents.OnError(int code, core.j2cs.JavaString text)
		{
		}

		void IFtpEvents.OnConnectionStatus(core.j2cs.JavaString text, int code, core.j2cs.JavaString description)
		{
		}
	}
}
