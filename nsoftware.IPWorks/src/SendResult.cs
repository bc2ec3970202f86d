namespace nsoftware.core
{
	/// <summary>
	/// The result of a send run on the thread pool; the same fields as a receive result.
	/// </summary>
	internal class SendResult:ReceiveResult
	{
	}
}
