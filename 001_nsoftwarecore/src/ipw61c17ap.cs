using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.core
{
	internal class ipw61c17ap:ipw61c17ah
	{
		private bool writeToFile;
		private int mode = 0;
		internal long fr;
		internal bool d;
		private ipw61c17g owner;
		internal ipw61c17x fs = null;
		internal ipw61c17ap(ipw61c17g client, object context):base(null, context)
		{
			owner = client;
			this.ah(((ipw61c17ag)client).c);
			this.c();
		}
		internal ipw61c17ap(ipw61c17g client, Socket socket, object context):base(null, socket, context)
		{
			owner = client;
			try
			{
				this.z(j2cs.JavaString.Wrap("MustUseThreadPool=true"));
			}
			catch (Exception)
			{
			}
			this.ah(((ipw61c17ag)client).c);
			this.c();
		}
		internal  override void ao()
		{
			base.ao();
			owner.ao();
		}
		internal void c()
		{
			if (((ipw61c17i)owner).r.ea == null)
			{
				return;
			}
			StringBuilder files = new StringBuilder();
			string[] names = ((ipw61c17i)owner).r.ea.g;
			string first = names[0];
			ipw61c17a settings = ((ipw61c17i)owner).r.ea;
			int count = settings.ev = (settings.ev + 1);
			// Inserts ".DATA" plus a running count before the last dot of the first name, e.g.
			// "log.txt" with count 3 becomes "log.DATA3.txt"; a name with no dot gets it at the end.
			int dot = first.LastIndexOf('.');
			files.Append(first.Insert(dot < 0 ? first.Length : dot, ".DATA" + count));
			for (int index = 1; index < names.Length; index++)
			{
				files.Append(';').Append(names[index]);
			}
			((ipw61c17i)this).r.c(files.ToString());
		}
		private void finishTransfer()
		{
			this.au();
			owner.aa();
		}
		private void runTransfer()
		{
			try
			{
				lock (((ipw61c17aq)this).s)
				{
					((ipw61c17ag)this).a(System.Threading.Thread.CurrentThread);
				}
				// Receiving is turned on before the owner starts, so no data is missed.
				this.i(true);
				owner.q();
				this.finishTransfer();
			}
			finally
			{
				lock (((ipw61c17aq)this).s)
				{
					// Runs under the lock even when the transfer throws.
					this.y();
				}
			}
		}
		internal void e()
		{
			try
			{
				// An empty local file name means data goes to the owner instead of a file.
				writeToFile = !(g.Length() == 0);
				if (writeToFile)
				{
					try
					{
						((ipw61c17ah)this).a(fr);
					}
					catch (ipw61c17x ex)
					{
						// An open failure is recorded and reported but the transfer still runs, so
						// data is drained and discarded.
						fs = ex;
						owner.al(fs);
					}
				}
				mode = 1;
				// Owner setting ga of 1 selects line splitting; otherwise chunks arrive unsplit.
				base.d((owner.ga == 1) ? ipw61c17aq.k : ipw61c17aq.b);
				this.runTransfer();
			}
			finally
			{
				this.ar();
			}
		}
		internal void a(int transferMode)
		{
			mode = transferMode;
			base.d(ipw61c17aq.k);
			this.runTransfer();
		}
		public override void ap(ipw61c17x error)
		{
			d = true;
			base.ap(error);
		}
		public override void aq(byte[] data, bool lineEnd)
		{
			switch (mode)
			{
			case 0:
				break;
			case 1:
			{
				// Counts every received byte, even after a file error, so the total matches the
				// stream.
				fr += data.Length;
				try
				{
					if (fs != null)
					{
						break;
					}
					if (writeToFile)
					{
						this.a(data, lineEnd ? ipw61c17aq.n : ipw61c17aq.b);
						if (lineEnd)
						{
							// Line terminators are written back to the file and included in the
							// byte total.
							fr += ipw61c17aq.k.Length;
						}
						owner.ar(fr, ipw61c17aq.b);
					}
					else
					{
						owner.ar(fr, data);
						if (lineEnd)
						{
							fr += ipw61c17aq.k.Length;
							owner.ar(fr, ipw61c17aq.k);
						}
					}
				}
				catch (ipw61c17x ex)
				{
					fs = ex;
					owner.al(fs);
				}
				break;
			}
			case 2:
			{
				j2cs.JavaString entry = q.f(data);
				owner.a(entry, entry, false, 0L, ipw61c17aq.d);
				break;
			}
			case 3:
				this.a(q.f(data));
				break;
			}
		}
		internal void a(j2cs.JavaString line)
		{
			// Skips the "total" summary line of Unix listings.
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
				// A leading digit means a DOS style line: date, time, then size or <DIR>.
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
						// Keeps digits only, so "1,234" parses as 1234; an empty result throws and
						// is swallowed.
						fileSize = long.Parse(j2cs.JavaString.Unwrap(digits.ToJavaString()));
					}
				}
				else
				{
					// Unix style: the first three fields are skipped; size is tried in the fourth,
					// then the fifth field, to cope with an absent group column.
					isDir = (line.CharAt(0) == 'd');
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
					// The date is three fields, e.g. "Jan" "5" "12:30".
					fileTime = j2cs.JavaString.Concat(fileTime, j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), tokens.NextToken()));
					fileTime = j2cs.JavaString.Concat(fileTime, j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), tokens.NextToken()));
				}
				// The name is the rest of the line, so names with spaces stay whole.
				fileName = j2cs.JavaString.Concat(tokens.NextToken(), tokens.HasMoreElements() ? tokens.NextToken(j2cs.JavaString.Wrap("")) : ipw61c17aq.d);
			}
			catch (Exception)
			{
			}
			owner.a(line, fileName, isDir, fileSize, fileTime);
		}
		public override void ar(long total, byte[] data)
		{
			owner.ar(total, ipw61c17aq.b);
		}
	}
}
