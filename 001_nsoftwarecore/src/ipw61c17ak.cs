namespace nsoftware.core
{
	internal class ipw61c17ak:ipw61c17x
	{
		internal ipw61c17ak(int code, j2cs.ipw61c17i message):base(code, message)
		{
		}
		internal ipw61c17ak(int code):base(code, (j2cs.ipw61c17i)null)
		{
		}
		/// <summary>
		/// Fills in a default message for FTP codes 141 to 148 when none was given; other codes use
		/// the base text.
		/// </summary>
		public override j2cs.ipw61c17i an()
		{
			if (ce == null)
			{
				switch (cd)
				{
				case 141:
					ce = j2cs.ipw61c17i.a("FTP protocol error.");
					break;
				case 142:
					ce = j2cs.ipw61c17i.a("Communication error.");
					break;
				case 143:
					ce = j2cs.ipw61c17i.a("Busy performing current action.");
					break;
				case 144:
					ce = j2cs.ipw61c17i.a("Local file exists and overwrite is set to false.");
					break;
				case 145:
					ce = j2cs.ipw61c17i.a("Can't open LocalFile for reading.");
					break;
				case 146:
					ce = j2cs.ipw61c17i.a("No remote file.");
					break;
				case 147:
					ce = j2cs.ipw61c17i.a("Data interface error.");
					break;
				case 148:
					ce = j2cs.ipw61c17i.a("Transfer aborted.");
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
