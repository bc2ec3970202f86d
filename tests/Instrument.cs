using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The instrument stand-in (stubs/instrument_ftpd.py) on 127.0.0.1:21, one for the whole run,
	/// serving a fresh temporary folder as the instrument's disk.
	/// </summary>
	public sealed class Instrument : IDisposable
	{
		public const string Password = "<FTP-PASSWORD>";
		public readonly string Disk = Path.Combine(Path.GetTempPath(), "instrument-" + Guid.NewGuid().ToString("N"));
		private Process server;

		public Instrument()
		{
			Directory.CreateDirectory(Path.Combine(Disk, "Hard Disk", "Upgrade"));
			Directory.CreateDirectory(Path.Combine(Disk, "Hard Disk", "Device"));
			Start(Password);
		}

		public static string Root()
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(folder, "stubs", "instrument_ftpd.py")))
			{
				// Walks up from the test binaries. TrimEnd is needed because BaseDirectory ends in
				// '/', and without it GetDirectoryName would only drop that slash.
				folder = Path.GetDirectoryName(folder.TrimEnd('/'));
			}
			return folder;
		}

		/// <summary>
		/// (Re)starts the stand-in so that ftpuser logs in with the given password.
		/// </summary>
		public void Start(string ftpuserPassword)
		{
			Stop();
			server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(Root(), "stubs", "instrument_ftpd.py") + "\" \"" + Disk + "\" \"" + ftpuserPassword + "\"") { UseShellExecute = false, RedirectStandardError = true });
			// Keeps reading stderr so that the redirected pipe cannot fill up.
			server.ErrorDataReceived += (sender, e) => { };
			server.BeginErrorReadLine();
			// Waits for the port to accept connections. Attempts 0 to 99 each sleep 100 ms, so
			// after about 10 s the exception from attempt 100 escapes.
			for (int attempt = 0; ; attempt++)
			{
				try
				{
					new TcpClient("127.0.0.1", 21).Close();
					return;
				}
				catch (SocketException) when (attempt < 100)
				{
					Thread.Sleep(100);
				}
			}
		}

		public void Stop()
		{
			if (server != null && !server.HasExited)
			{
				server.Kill();
				server.WaitForExit();
			}
		}

		public string PathOf(string relative)
		{
			return Path.Combine(Disk, relative.Replace('\\', '/'));
		}

		public void Dispose()
		{
			Stop();
		}
	}

	[CollectionDefinition("instrument")]
	public class InstrumentCollection : ICollectionFixture<Instrument>
	{
	}
}
