/*
 * Turns a raw runtime count into an absolute or percentage value, depending on optional arguments.
 */
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	class UXRuntimeXfer : BaseXfer
	{
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			if (arguments != null)
			{
				// With any other argument count the raw value is returned unchanged.
				if (arguments.Length == 3)
				{
					double total = Convert.ToDouble(arguments[0]);
					bool maxIsZero = Convert.ToBoolean(arguments[1]);
					bool remainingTime = Convert.ToBoolean(arguments[2]);
					// Arguments are total, a maxIsZero flag and a remainingTime flag; maxIsZero
					// gives an absolute count instead of a percentage.
					if (maxIsZero)
					{
						if (remainingTime)
						{
							return raw;
						}

						return total - raw;
					}

					try
					{
						if (remainingTime)
						{
							// With total 200 and raw 50 this gives 25, while the other branch
							// gives 75; a total of 0 yields infinity or NaN instead of an
							// exception.
							return raw / total * 100;
						}

						return (total - raw) / total * 100;
					}
					catch
					{
						return raw;
					}
				}
			}
			return raw;
		}
		
		public UXRuntimeXfer()
		{
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<UXRuntimeXfer>();
	}
}
