namespace nsoftware.core
{
	internal class ipw61c17ak:ipw61c17x
	{
		internal ipw61c17ak(int code, j2cs.JavaString message):base(code, message)
		{
		}
		internal ipw61c17ak(int code):base(code, (j2cs.JavaString)null)
		{
		}
		/// <summary>
		/// Fills in a default message for FTP codes 141 to 148 when none was given; other codes use
		/// the base text.
		/// </summary>
		public override j2cs.JavaString an()
		{
			if (ce == null)
			{
				switch (cd)
				{
				case 141:
					ce = j2cs.JavaString.Wrap("FTP protocol error.");
					break;
				case 142:
					ce = j2cs.JavaString.Wrap("Communication error.");
					break;
				case 143:
					ce = j2cs.JavaString.Wrap("Busy performing current action.");
					break;
				case 144:
					ce = j2cs.JavaString.Wrap("Local file exists and overwrite is set to false.");
					break;
				case 145:
					ce = j2cs.JavaString.Wrap("Can't open LocalFile for reading.");
					break;
				case 146:
					ce = j2cs.JavaString.Wrap("No remote file.");
					break;
				case 147:
					ce = j2cs.JavaString.Wrap("Data interface error.");
					break;
				case 148:
					ce = j2cs.JavaString.Wrap("Transfer aborted.");
					break;
				default:
					base.an();
					break;
				}
			}
			return ce;
		}
	}
}
