namespace nsoftware.core
{
	/// <summary>
	/// The events of FtpClient, implemented by its owner.
	/// </summary>
	internal interface IFtpEvents
	{
		/// <summary>
		/// A protocol line: 0 sent, 1 received, 2 a client message.
		/// </summary>
		void OnPITrail(int direction, j2cs.JavaString line);
		/// <summary>
		/// A transfer starts.
		/// </summary>
		void OnStartTransfer();
		/// <summary>
		/// Transfer progress: the bytes so far and the data, which may be empty.
		/// </summary>
		void OnTransfer(long total, byte[] data);
		/// <summary>
		/// A transfer ends.
		/// </summary>
		void OnEndTransfer();
		void OnDirList(j2cs.JavaString line, j2cs.JavaString fileName, bool isDirectory, long fileSize, j2cs.JavaString fileTime);
		/// <summary>
		/// An error code and text.
		/// </summary>
		void OnError(int code, j2cs.JavaString text);
		/// <summary>
		/// A connection status change.
		/// </summary>
		void OnConnectionStatus(j2cs.JavaString text, int code, j2cs.JavaString description);
	}
}
