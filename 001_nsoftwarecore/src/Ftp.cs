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
	/// The public face of the FTP engine: each member hands on to ipw61c17g, which raises its
	/// events back through ipw61c17ad.
	/// </summary>
	public class Ftp : ipw61c17ad
	{
		public delegate void OnTransferHandler(object sender, FtpTransferEventArgs e);
		public delegate void OnPITrailHandler(object sender, FtpPITrailEventArgs e);
		public delegate void OnDirListHandler(object sender, FtpDirListEventArgs e);

		public event OnTransferHandler OnTransfer;
		public event OnPITrailHandler OnPITrail;
		public event OnDirListHandler OnDirList;

		private readonly ipw61c17g engine;
		private readonly string runtimeLicense;

		public Ftp(string runtimeLicense)
		{
			this.runtimeLicense = runtimeLicense;
			engine = new ipw61c17g(this, new object());
		}

		/// <summary>
		/// Events are raised through this control's Invoke when it is called from another thread.
		/// </summary>
		public Control InvokeThrough { get; set; }

		public string User
		{
			get { return Text(engine.o()); }
			set { engine.n(Wrap(value)); }
		}

		public string Password
		{
			get { return Text(engine.ah()); }
			set { engine.p(Wrap(value)); }
		}

		public string RemoteHost
		{
			get { return Text(engine.a5()); }
			set { engine.w(Wrap(value)); }
		}

		/// <summary>Setting it sends CWD when connected; reading it sends PWD.</summary>
		public string RemotePath
		{
			get { return Text(engine.aj()); }
			set { engine.m(Wrap(value)); }
		}

		public string RemoteFile
		{
			get { return Text(engine.l()); }
			set { engine.k(Wrap(value)); }
		}

		public string LocalFile
		{
			get { return Text(engine.at()); }
			set { engine.s(Wrap(value)); }
		}

		public FtpTransferModes TransferMode
		{
			get { return (FtpTransferModes)engine.ad(); }
			set { engine.h((int)value); }
		}

		public bool Overwrite
		{
			get { return engine.z(); }
			set { engine.d(value); }
		}

		public void Logon()
		{
			engine.x();
		}

		public void Logoff()
		{
			engine.k();
		}

		public void Download()
		{
			engine.ab();
		}

		public void Upload()
		{
			engine.s();
		}

		public void DeleteFile(string fileName)
		{
			engine.l(Wrap(fileName));
		}

		public void RenameFile(string newName)
		{
			engine.i(Wrap(newName));
		}

		public void ListDirectory()
		{
			engine.p();
		}

		public void Abort()
		{
			engine.ag();
		}

		private static core.j2cs.JavaString Wrap(string value)
		{
			return value == null ? null : core.j2cs.JavaString.Wrap(value);
		}

		private static string Text(core.j2cs.JavaString value)
		{
			return value == null ? null : core.j2cs.JavaString.Unwrap(value);
		}

		private void Raise(Delegate handler, Action call)
		{
			if (handler == null)
			{
				return;
			}
			if (InvokeThrough != null && InvokeThrough.InvokeRequired)
			{
				InvokeThrough.Invoke(call);
			}
			else
			{
				call();
			}
		}

		void ipw61c17ad.b(int direction, core.j2cs.JavaString line)
		{
			Raise(OnPITrail, () => OnPITrail(this, new FtpPITrailEventArgs { Message = Text(line) }));
		}

		void ipw61c17ad.a(long total, byte[] data)
		{
			Raise(OnTransfer, () => OnTransfer(this, new FtpTransferEventArgs { BytesTransferred = total }));
		}

		void ipw61c17ad.a(core.j2cs.JavaString line, core.j2cs.JavaString name, bool isDir, long size, core.j2cs.JavaString time)
		{
			Raise(OnDirList, () => OnDirList(this, new FtpDirListEventArgs { FileName = Text(name) }));
		}

		// Start and end of a transfer, errors and connection status have no public event.
		void ipw61c17ad.b()
		{
		}

		void ipw61c17ad.a()
		{
		}

		void ipw61c17ad.a(int code, core.j2cs.JavaString text)
		{
		}

		void ipw61c17ad.a(core.j2cs.JavaString text, int code, core.j2cs.JavaString description)
		{
		}
	}
}
