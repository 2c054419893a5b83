/*
 * Carries a widget's type, chart channels, ids and name; Equals compares only WidgetId, while
 * GetHashCode and ToString return the base object results.
 */
using NordeTor.UI.Enums;
using NordeTor.UI.Models.Chart;
using System.Collections.Generic;

namespace NordeTor.UI.ViewModels.Dashboard
{
	public class WidgetDTO
	{
		public WidgetType WidgetType { get; set; }
		public List<ChartData> ChartDataSource { get; set; }
		public int WidgetId { get; set; }
		public int DashboardId { get; set; }
		public string WidgetName { get; set; }

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (!(obj is WidgetDTO other))
			{
				return false;
			}
			return WidgetId.Equals(other.WidgetId);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
