using System.Drawing;
using UpgradeFirmware.Properties;

namespace UpgradeFirmware
{
	/// <summary>
	/// What one progress report of the upgrade shows: the step's message, its percentage and a
	/// result image (none while the step is still running).
	/// </summary>
	class ReportState
	{
		public enum eResult
		{
			None,
			Pass,
			Fail
		};

		public ReportState( string message, eResult result, int percentComplete )
		{
			Message = message;
			PercentComplete = percentComplete;
			if( result == eResult.Pass )
			{
				DisplayImage = Resources.statusGood;
			}
			else if( result == eResult.Fail )
			{
				DisplayImage = Resources.statusBad;
			}
		}

		public string Message { get; }
		public int PercentComplete { get; }
		public Image DisplayImage { get; }
	}
}
