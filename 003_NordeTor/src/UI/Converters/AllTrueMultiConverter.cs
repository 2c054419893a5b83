/*
 * Reduces a multi-binding's values to one bool that is true only when every value is a boolean
 * true. A non-bool value counts as false.
 */
using System.Globalization;

namespace NordeTor.UI.Converters;

public class AllTrueMultiConverter : IMultiValueConverter
{
	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
	{
		// A null array, or a target type that cannot take a bool, gives false.
		if (values == null || !targetType.IsAssignableFrom(typeof(bool)))
		{
			return false;
		}

		// An empty array never enters the loop, so it yields true.
		foreach (object item in values)
		{
			if (item is Boolean x)
			{
				if (!x)
				{
					return false;
				}

			}
			else
			{
				return false;
			}
		}

		return true;
	}

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
	{
		var flag = false;
		if (value is Boolean val)
		{
			flag = val;
			if (targetTypes.Any(t => !t.IsAssignableFrom(typeof(bool))))
			{
				return null;
			}
		}
		else
		{
			return null;
		}

		// Only true is pushed back, to every source, and false returns null.
		return flag ? targetTypes.Select(t => (object)true).ToArray() : null;
	}
}
