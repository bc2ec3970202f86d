/*
 * Gives FTP engine errors readable text: when no message was supplied, codes 141 to 148 get a
 * fixed description the first time GetDescription() is called, and any other code falls back to
 * the generic text of EngineException. The text is cached in message, so later calls and the
 * inherited Message property return the same string.
 */
namespace nsoftware.core
{
	internal class FtpException:EngineException
	{
		internal FtpException(int code, j2cs.JavaString message):base(code, message)
		{
		}
		internal FtpException(int code):base(code, null)
		{
		}
		public override j2cs.JavaString GetDescription()
		{
			if (message == null)
			{
				switch (code)
				{
				case 141:
					message = j2cs.JavaString.Wrap("FTP protocol error.");
					break;
				case 142:
					message = j2cs.JavaString.Wrap("Communication error.");
					break;
				case 143:
					message = j2cs.JavaString.Wrap("Busy performing current action.");
					break;
				case 144:
					message = j2cs.JavaString.Wrap("Local file exists and overwrite is set to false.");
					break;
				case 145:
					message = j2cs.JavaString.Wrap("Can't open LocalFile for reading.");
					break;
				case 146:
					message = j2cs.JavaString.Wrap("No remote file.");
					break;
				case 147:
					message = j2cs.JavaString.Wrap("Data interface error.");
					break;
				case 148:
					message = j2cs.JavaString.Wrap("Transfer aborted.");
					break;
				default:
					// The base call stores the generic text in message itself (code 500 gives
					// "Error 500."), so its return value is not needed.
					base.GetDescription();
					break;
				}
			}
			return message;
		}
	}
}
