/*
 * Selectable cloud server choice. Its name, display text, URL and environment type are fixed at
 * construction, and only IsSelected can change afterwards.
 */
using System;
using LorraVex.Cloud;

namespace NordeTor.UI.Models
{
    public class ServerEnvironment: ObservableObject
    {
		bool _isSelected;
		public string Name { get; }
		public string DisplayValue { get; }
		public string Url { get; }
		public CloudEnvironment Type { get; }
		public bool IsSelected
		{ 
			get
			{
				return _isSelected;
			}
			set
			{
				SetProperty(ref _isSelected, value);
			}
		}

        public ServerEnvironment(string name, string displayValue, CloudEnvironment type, string url, bool isSelected)
		{
			Name = name;
			DisplayValue = displayValue;
			Url = url;
			Type = type;
			// Goes through SetProperty, but no handler can be subscribed yet, so no event reaches
			// anyone; passing false changes nothing at all.
			IsSelected = isSelected;
		}
	}
}
