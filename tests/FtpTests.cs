using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using nsoftware.IPWorks;
using Xunit;

namespace Tests
{
	[Collection("instrument")]
	public class FtpTests
	{
		private readonly Instrument instrument;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own temporary folder
		/// and local file names cannot collide.
		/// </summary>
		private readonly string local = Path.Combine(Path.GetTempPath(), "local-" + Guid.NewGuid().ToString("N"));
		private readonly List<string> trail = new List<string>();

		public FtpTests(Instrument instrument)
		{
			this.instrument = instrument;
			Directory.CreateDirectory(local);
		}

		private Ftp LoggedOn(string user = "ftpuser")
		{
			// Binary mode is set here, and the download test checks for the matching "TYPE I"
			// command in the trail.
			Ftp ftp = new Ftp("<IPWORKS-RUNTIME-LICENSE>") { User = user, Password = Instrument.Password, RemoteHost = "127.0.0.1", TransferMode = FtpTransferModes.tmBinary };
			ftp.OnPITrail += (sender, e) => trail.Add(e.Message);
			ftp.Logon();
			return ftp;
		}

		private byte[] Put(string remote, int size)
		{
			byte[] data = new byte[size];
			// Seeding with the size makes the content repeatable: the same size always writes the
			// same bytes.
			new Random(size).NextBytes(data);
			File.WriteAllBytes(instrument.PathOf(remote), data);
			return data;
		}

		[Fact]
		public void DownloadInBinaryReportsEveryByte()
		{
			byte[] data = Put("Hard Disk\\download.bin", 300000);
			Ftp ftp = LoggedOn();
			long reported = 0;
			// Only the last report is kept, so after the download it must equal the full 300000
			// bytes.
			ftp.OnTransfer += (sender, e) => reported = e.BytesTransferred;
			ftp.RemoteFile = "Hard Disk\\download.bin";
			ftp.LocalFile = Path.Combine(local, "download.bin");
			ftp.Download();
			Assert.Equal(data, File.ReadAllBytes(ftp.LocalFile));
			Assert.Equal(data.Length, reported);
			Assert.Contains("TYPE I", trail);
		}

		[Fact]
		public void UploadToABackslashRemotePath()
		{
			byte[] data = new byte[200000];
			new Random(1).NextBytes(data);
			File.WriteAllBytes(Path.Combine(local, "upload.bin"), data);
			Ftp ftp = LoggedOn();
			ftp.RemotePath = "\\Hard Disk\\Upgrade";
			Assert.Equal("/Hard Disk/Upgrade", ftp.RemotePath);
			ftp.RemoteFile = "update.tmp";
			ftp.LocalFile = Path.Combine(local, "upload.bin");
			ftp.Upload();
			Assert.Equal(data, File.ReadAllBytes(instrument.PathOf("Hard Disk/Upgrade/update.tmp")));
		}

		[Fact]
		public void DeleteRenameAndListDirectory()
		{
			Put("Hard Disk\\old.exe", 10);
			Put("Hard Disk\\new.tmp", 20);
			Ftp ftp = LoggedOn("anonymous");
			ftp.RemotePath = "\\Hard Disk";
			ftp.DeleteFile("old.exe");
			ftp.RemoteFile = "new.tmp";
			ftp.RenameFile("old.exe");
			List<string> names = new List<string>();
			ftp.OnDirList += (sender, e) => names.Add(e.FileName);
			// RemoteFile still holds new.tmp from the rename, so it is emptied before the listing.
			ftp.RemoteFile = "";
			ftp.ListDirectory();
			Assert.Contains("old.exe", names);
			Assert.DoesNotContain("new.tmp", names);
			// Twenty bytes is the size written for new.tmp, which shows that the renamed file took
			// the place of the deleted one.
			Assert.Equal(20, new FileInfo(instrument.PathOf("Hard Disk/old.exe")).Length);
			ftp.Logoff();
		}

		[Fact]
		public void ErrorsBeforeAndFromTheServer()
		{
			Ftp ftp = LoggedOn();
			ftp.RemoteFile = "Hard Disk\\missing.bin";
			ftp.LocalFile = Path.Combine(local, "missing.bin");
			Exception missing = Assert.ThrowsAny<Exception>(() => ftp.Download());
			Assert.StartsWith("FTP protocol error. 550", missing.Message);

			File.WriteAllText(ftp.LocalFile, "keep");
			ftp.Overwrite = false;
			// The trail is emptied so that Assert.Empty can prove the overwrite check fails before
			// any command reaches the server.
			trail.Clear();
			Assert.Equal("Local file exists and overwrite is set to false.", Assert.ThrowsAny<Exception>(() => ftp.Download()).Message);
			Assert.Empty(trail);

			ftp.Overwrite = true;
			ftp.RemoteFile = "";
			Assert.Equal("No remote file.", Assert.ThrowsAny<Exception>(() => ftp.Download()).Message);
		}

		[Fact]
		public void AbortFromOnTransferEndsOnlyThatTransfer()
		{
			byte[] data = Put("Hard Disk\\big.bin", 8000000);
			Ftp ftp = LoggedOn();
			// The abort fires on the first progress event; at 8000000 bytes the file is far larger
			// than what arrives before that event.
			ftp.OnTransfer += (sender, e) => ftp.Abort();
			ftp.RemoteFile = "Hard Disk\\big.bin";
			ftp.LocalFile = Path.Combine(local, "big.bin");
			Assert.Equal("Transfer aborted.", Assert.ThrowsAny<Exception>(() => ftp.Download()).Message);
			Assert.True(new FileInfo(ftp.LocalFile).Length < data.Length);
			// Changing directory on the same connection afterwards shows that only the transfer
			// ended, not the session.
			ftp.RemotePath = "\\Hard Disk";
			Assert.Equal("/Hard Disk", ftp.RemotePath);

			// An append upload moves data too, so it is aborted the same way.
			File.WriteAllBytes(Path.Combine(local, "append.bin"), data);
			ftp.RemoteFile = "append.bin";
			ftp.LocalFile = Path.Combine(local, "append.bin");
			// Append is called by reflection through the private engine field, so its exception
			// comes wrapped in TargetInvocationException and its message is read from
			// InnerException.
			object engine = typeof(Ftp).GetField("engine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ftp);
			Assert.Equal("Transfer aborted.", Assert.Throws<TargetInvocationException>(() => engine.GetType().GetMethod("Append").Invoke(engine, null)).InnerException.Message);
			Assert.True(new FileInfo(instrument.PathOf("Hard Disk/append.bin")).Length < data.Length);
		}

		[Fact]
		public void WrongPasswordFailsThenAnonymousLogsOn()
		{
			Ftp ftp = new Ftp("<IPWORKS-RUNTIME-LICENSE>") { User = "ftpuser", Password = "wrong", RemoteHost = "127.0.0.1" };
			Assert.StartsWith("FTP protocol error. 530", Assert.ThrowsAny<Exception>(() => ftp.Logon()).Message);
			ftp.Logoff();
			ftp.User = "anonymous";
			ftp.Logon();
			Assert.Equal("/", ftp.RemotePath);
		}

		[Fact]
		public void RepliesAreReadWholeAcrossPacketsAndLines()
		{
			// The fixture's server is stopped so that the scripted listener can bind port 21.
			instrument.Stop();
			TcpListener listener = new TcpListener(IPAddress.Loopback, 21);
			listener.Start();
			try
			{
				Task server = Task.Run(() =>
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						StreamReader reader = new StreamReader(stream);
						// The parts split lines and reply codes across writes; "220-Wel" and
						// "come\r\n" must join to give "220-Welcome". A null makes the server read
						// one client line (USER, then PASS) before it sends the next reply. After
						// the last read the client is closed, which gives "Connection closed."
						// during the logon.
						foreach (string part in new[] { "220-Wel", "come\r\n220-second\r\n2", "20 ready\r\n", null, "331 Password required.\r\n", null })
						{
							if (part == null)
							{
								reader.ReadLine();
								continue;
							}
							stream.Write(Encoding.ASCII.GetBytes(part), 0, part.Length);
							// The pause makes each part likely to arrive in a separate read.
							Thread.Sleep(50);
						}
					}
				});
				Ftp ftp = new Ftp("<IPWORKS-RUNTIME-LICENSE>") { User = "ftpuser", Password = "secret", RemoteHost = "127.0.0.1" };
				ftp.OnPITrail += (sender, e) => trail.Add(e.Message);
				Assert.Equal("Connection closed.", Assert.ThrowsAny<Exception>(() => ftp.Logon()).Message);
				Assert.Equal(new[] { "Connecting to FTP server.", "220-Welcome", "220-second", "220 ready", "USER ftpuser", "331 Password required.", "PASS secret" }, trail);
				server.Wait();
			}
			finally
			{
				listener.Stop();
				// Restarting with the same password leaves the fixture running for the other tests
				// in the collection.
				instrument.Start(Instrument.Password);
			}
		}
	}
}
