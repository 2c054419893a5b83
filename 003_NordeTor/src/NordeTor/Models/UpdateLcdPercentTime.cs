/*
 * Carries an LCD state-runtime text value, given at construction.
 */
namespace NordeTor.UI.Models;

public class UpdateLcdPercentTime
{
	public string LCDStateRuntime { get; set; }

	public UpdateLcdPercentTime(string lcdPercentTime)
	{
		LCDStateRuntime = lcdPercentTime;
	}
}
