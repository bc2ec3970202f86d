namespace nsoftware.core
{
	/// <summary>
	/// The events of ipw61c17g, implemented by its owner.
	/// </summary>
	internal interface ipw61c17ad
	{
		/// <summary>
		/// A protocol line: 0 sent, 1 received, 2 a client message.
		/// </summary>
		void b(int direction, j2cs.JavaString line);
		/// <summary>
		/// A transfer starts.
		/// </summary>
		void b();
		/// <summary>
		/// Transfer progress: the bytes so far and the data, which may be empty.
		/// </summary>
		void a(long total, byte[] data);
		/// <summary>
		/// A transfer ends.
		/// </summary>
		void a();
		void a(j2cs.JavaString line, j2cs.JavaString fileName, bool isDirectory, long fileSize, j2cs.JavaString fileTime);
		/// <summary>
		/// An error code and text.
		/// </summary>
		void a(int code, j2cs.JavaString text);
		/// <summary>
		/// A connection status change.
		/// </summary>
		void a(j2cs.JavaString text, int code, j2cs.JavaString description);
	}
}
