/*
 * Runs the receiving side of an FTP data connection for its owning FtpClient and reports
 * everything back to that client. ReceiveTransfer and ReceiveLines set the mode field and the line
 * terminator, then call RunTransfer, which registers the current thread, signals the start,
 * receives until the peer closes and signals the end. OnDataIn reads mode to decide what to do
 * with each chunk: write it to the local file or pass it on, report raw listing lines, or parse
 * listing lines. A set transferError stops file writes and forwarding for the rest of the
 * transfer.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.core
{
	internal class DataConnection:TransferConnection
	{
		private bool writeToFile;
		/// <summary>
		/// 0 discards data, 1 is file content, 2 is raw listing lines and 3 is parsed listing
		/// lines; it must be set before RunTransfer starts receiving.
		/// </summary>
		private int mode = 0;
		/// <summary>
		/// Running count reported to the owner; its value is also passed to OpenOutputFile when the
		/// local file is opened.
		/// </summary>
		internal long receivedBytes;
		internal bool connectEnded;
		private FtpClient owner;
		internal EngineException transferError = null;
		internal DataConnection(FtpClient client, object context):base(null, context)
		{
			owner = client;
			this.SetTimeout(client.timeoutSeconds);
			this.SetRecordFileNames();
		}
		/// <summary>
		/// Used with an already connected socket; a failure to apply the thread-pool setting is
		/// ignored.
		/// </summary>
		internal DataConnection(FtpClient client, Socket socket, object context):base(null, socket, context)
		{
			owner = client;
			try
			{
				this.Config(j2cs.JavaString.Wrap("MustUseThreadPool=true"));
			}
			catch (Exception)
			{
			}
			this.SetTimeout(client.timeoutSeconds);
			this.SetRecordFileNames();
		}
		/// <summary>
		/// Calls the base version and then the owner's, in that order.
		/// </summary>
		internal  override void ao()
		{
			base.ao();
			owner.ao();
		}
		internal void SetRecordFileNames()
		{
			// With no record files configured, this connection keeps its own record settings.
			if (owner.recordSettings.recordFiles == null)
			{
				return;
			}
			StringBuilder files = new StringBuilder();
			string[] names = owner.recordSettings.recordFiles.names;
			string first = names[0];
			RecordFiles settings = owner.recordSettings.recordFiles;
			// The count lives on the owner's settings, so each new data connection gets a higher
			// number than the one before.
			int count = settings.count = (settings.count + 1);
			// Inserts ".DATA" plus a running count before the last dot of the first name, e.g.
			// "log.txt" with count 3 becomes "log.DATA3.txt"; a name with no dot gets it at the end.
			int dot = first.LastIndexOf('.');
			files.Append(first.Insert(dot < 0 ? first.Length : dot, ".DATA" + count));
			for (int index = 1; index < names.Length; index++)
			{
				files.Append(';').Append(names[index]);
			}
			// The changed first name and the remaining names are joined again with ';'.
			recordSettings.SetFileNames(files.ToString());
		}
		private void FinishTransfer()
		{
			// Blocks until the peer closes the connection, so the end event fires only after all
			// data is in.
			this.ReceiveUntilClosed();
			owner.OnEndTransfer();
		}
		private void RunTransfer()
		{
			try
			{
				// The thread is registered under syncRoot, and the finally block clears it even
				// when a callback throws.
				lock (syncRoot)
				{
					SetTransferThread(Thread.CurrentThread);
				}
				this.SetReceiving(true);
				owner.OnStartTransfer();
				this.FinishTransfer();
			}
			finally
			{
				lock (syncRoot)
				{
					this.ClearTransferThread();
				}
			}
		}
		internal void ReceiveTransfer()
		{
			try
			{
				// An empty local file name means the data goes to the owner through OnTransfer
				// instead.
				writeToFile = !(localFile.Length() == 0);
				if (writeToFile)
				{
					try
					{
						OpenOutputFile(receivedBytes);
					}
					catch (EngineException ex)
					{
						// The error is stored rather than rethrown, so OnDataIn keeps counting
						// bytes but writes nothing.
						transferError = ex;
						owner.OnError(transferError);
					}
				}
				mode = 1;
				// Owner transfer mode 1 (ASCII) selects line splitting; otherwise chunks arrive
				// unsplit.
				base.SetLineTerminator((owner.transferMode == 1) ? CoreBase.CrLfBytes : CoreBase.EmptyBytes);
				this.RunTransfer();
			}
			finally
			{
				// The file is closed in finally, even when the transfer fails.
				this.CloseOutputFile();
			}
		}
		internal void ReceiveLines(int receiveMode)
		{
			mode = receiveMode;
			// Listings are always split on CRLF, whatever the owner's transfer mode is.
			base.SetLineTerminator(CoreBase.CrLfBytes);
			this.RunTransfer();
		}
		public override void OnConnected(EngineException error)
		{
			connectEnded = true;
			base.OnConnected(error);
		}
		public override void OnDataIn(byte[] data, bool lineEnd)
		{
			switch (mode)
			{
			case 0:
				break;
			case 1:
			{
				// The terminator that the line splitter removed is added back to the count. For
				// example, the line "abc" with lineEnd adds 3 and then the CRLF length, so the
				// running count goes from 0 to 5.
				receivedBytes += data.Length;
				try
				{
					if (transferError != null)
					{
						break;
					}
					if (writeToFile)
					{
						// In file mode a completed line is written with the local newline instead
						// of the stripped CRLF.
						this.WriteToFile(data, lineEnd ? CoreBase.NewLineBytes : CoreBase.EmptyBytes);
						if (lineEnd)
						{
							receivedBytes += CoreBase.CrLfBytes.Length;
						}
						owner.OnTransfer(receivedBytes, CoreBase.EmptyBytes);
					}
					else
					{
						// Without a file, the data and the restored CRLF reach the owner as two
						// separate progress events.
						owner.OnTransfer(receivedBytes, data);
						if (lineEnd)
						{
							receivedBytes += CoreBase.CrLfBytes.Length;
							owner.OnTransfer(receivedBytes, CoreBase.CrLfBytes);
						}
					}
				}
				catch (EngineException ex)
				{
					transferError = ex;
					owner.OnError(transferError);
				}
				break;
			}
			case 2:
			{
				j2cs.JavaString entry = Utf8Text.ToText(data);
				owner.OnDirList(entry, entry, false, 0L, CoreBase.EmptyText);
				break;
			}
			case 3:
				this.ParseListLine(Utf8Text.ToText(data));
				break;
			}
		}
		internal void ParseListLine(j2cs.JavaString line)
		{
			// Summary lines that begin with "total" produce no entry.
			if (line.StartsWith("total"))
			{
				return;
			}
			j2cs.JavaString fileName = j2cs.JavaString.Wrap("");
			j2cs.JavaString fileTime = j2cs.JavaString.Wrap("");
			long fileSize = 0L;
			bool isDir = false;
			try
			{
				j2cs.StringTokenizer tokens = new j2cs.StringTokenizer(line);
				// A line that starts with a digit has a date, a time, then "<DIR>" or a size, then
				// the name.
				if (line.CharAt(0) >= '0' && line.CharAt(0) <= '9')
				{
					fileTime = j2cs.JavaString.Concat(j2cs.JavaString.Concat(tokens.NextToken(), j2cs.JavaString.Wrap(" ")), tokens.NextToken());
					j2cs.JavaString sizeField;
					isDir = (sizeField = tokens.NextToken()).EqualsIgnoreCase("<DIR>");
					if (!isDir)
					{
						j2cs.JavaStringBuilder digits = new j2cs.JavaStringBuilder();
						int index = 0;
						int length = sizeField.Length();
						char ch;
						while (index < length)
						{
							if ((ch = sizeField.CharAt(index)) >= '0' && ch <= '9')
							{
								digits.Append(ch);
							}
							index++;
						}
						// Only digits are kept, so "1,234" becomes 1234.
						fileSize = long.Parse(j2cs.JavaString.Unwrap(digits.ToJavaString()));
					}
				}
				else
				{
					isDir = (line.CharAt(0) == 'd');
					// Skips the permissions, the link count and the owner; the fourth token is
					// usually the group. If it is not numeric, the catch reads the size from the
					// next token. If it is numeric, the inner try treats the following token as
					// the size.
					tokens.NextToken();
					tokens.NextToken();
					tokens.NextToken();
					j2cs.JavaString sizeField = tokens.NextToken();
					try
					{
						fileSize = long.Parse(j2cs.JavaString.Unwrap(sizeField));
						fileTime = tokens.NextToken();
						try
						{
							fileSize = long.Parse(j2cs.JavaString.Unwrap(fileTime));
							fileTime = tokens.NextToken();
						}
						catch (Exception)
						{
						}
					}
					catch (Exception)
					{
						try
						{
							fileSize = long.Parse(j2cs.JavaString.Unwrap(tokens.NextToken()));
						}
						catch (Exception)
						{
						}
						fileTime = tokens.NextToken();
					}
					// Adds the day and the time or year to the month.
					fileTime = j2cs.JavaString.Concat(fileTime, j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), tokens.NextToken()));
					fileTime = j2cs.JavaString.Concat(fileTime, j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), tokens.NextToken()));
				}
				// The first name token is joined with the rest of the line, so names that contain
				// spaces are kept whole.
				fileName = j2cs.JavaString.Concat(tokens.NextToken(), tokens.HasMoreElements() ? tokens.NextToken(j2cs.JavaString.Wrap("")) : CoreBase.EmptyText);
			}
			catch (Exception)
			{
			}
			// The entry is reported even when parsing failed, with whatever fields had been filled
			// by then.
			owner.OnDirList(line, fileName, isDir, fileSize, fileTime);
		}
		public override void OnTransfer(long total, byte[] data)
		{
			// Only the total is passed on; the data is replaced with empty bytes.
			owner.OnTransfer(total, CoreBase.EmptyBytes);
		}
	}
}
