/*
 * An EngineException subtype that passes a code and message to its base.
 */
namespace nsoftware.core
{
	internal class TransferException:EngineException
	{
		internal TransferException(int code, j2cs.JavaString message):base(code, message)
		{
		}
	}
}
