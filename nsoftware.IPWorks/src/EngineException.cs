using System;

namespace nsoftware.core
{
	/// <summary>
	/// An engine error: a numeric code and a message. The exception's Message is the
	/// GetDescription() text.
	/// </summary>
	internal class EngineException:Exception
	{
		protected internal int code;
		protected internal j2cs.JavaString message;
		internal EngineException(int code, j2cs.JavaString message)
		{
			this.code = code;
			this.message = message;
		}
		public int GetCode()
		{
			return code;
		}
		/// <summary>
		/// The message, filled with a generic text when none was given.
		/// </summary>
		public virtual j2cs.JavaString GetDescription()
		{
			if (message == null)
			{
				message = j2cs.JavaString.Wrap("Error " + code + ".");
			}
			return message;
		}
		public override string Message
		{
			get
			{
				return j2cs.JavaString.Unwrap(GetDescription());
			}
		}
	}
}
