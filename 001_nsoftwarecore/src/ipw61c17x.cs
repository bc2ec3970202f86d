using System;

namespace nsoftware.core
{
	/// <summary>
	/// An engine error: a numeric code and a message. The exception's Message is the an() text.
	/// </summary>
	internal class ipw61c17x:Exception
	{
		protected internal int cd;
		protected internal j2cs.JavaString ce;
		internal ipw61c17x(int code, j2cs.JavaString message)
		{
			cd = code;
			ce = message;
		}
		public int b()
		{
			return cd;
		}
		/// <summary>
		/// The message, filled with a generic text when none was given.
		/// </summary>
		public virtual j2cs.JavaString an()
		{
			if (ce == null)
			{
				ce = j2cs.JavaString.Wrap("Error " + cd + ".");
			}
			return ce;
		}
		public override string Message
		{
			get
			{
				return j2cs.JavaString.Unwrap(an());
			}
		}
	}
}
