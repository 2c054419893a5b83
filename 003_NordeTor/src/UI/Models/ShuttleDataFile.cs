/*
 * Observable row for one data file being offloaded. Fixed details such as bank number, device
 * serial and type, launch time, time zone, size and EndOfFile are plain properties. Selection,
 * offload state, progress visibility, progress, status and both file names go through SetProperty,
 * so the bound view refreshes when they really change.
 */
using NordeTor.UI.Resources;
using System;

namespace NordeTor.UI.Models
{
    public class ShuttleDataFile : ObservableObject
    {
     
        bool isChecked;

        bool isOffloaded;

        bool _shouldShowProgress;

        /// <summary>
        /// Progress is a double with no clamping, unlike the 0–100 integer in the bulk progress
        /// model, so callers choose its scale.
        /// </summary>
        double _progress;

        string _fileName;

        string _downloadFileName;


        /// <summary>
        /// Starts as the localized waiting text from AppResources, read when the object is created,
        /// so every new file first shows as waiting.
        /// </summary>
        string _status = AppResources.DownloadStatusWaiting;


        public int BankNumber
        {
            get; set;
        }

        public string? DeviceSerialNumber
        {
            get; set;
        }

        public string? DeviceType
        {
            get; set;
        }

        /// <summary>
        /// LaunchTime is a DateTime, and the time zone is kept beside it as text in TimeZoneString.
        /// </summary>
        public DateTime LaunchTime
        {
            get; set;
        }

        public string? TimeZoneString
        {
            get; set;
        }

        public double FileSize
        {
            get; set;
        }

        public int EndOfFile
        {
            get; set;
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                SetProperty(ref isChecked, value);
            }
        }

        public bool IsOffloaded
        {
            get
            {
                return isOffloaded;
            }
            set
            {
                SetProperty(ref isOffloaded, value);
            }
        }

        public bool ShouldShowProgress
        {
            get
            {
                return _shouldShowProgress;
            }
            set
            {
                SetProperty(ref _shouldShowProgress, value);
            }
        }

        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                SetProperty(ref _progress, value);
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                SetProperty(ref _status, value);
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                SetProperty(ref _fileName, value);
            }
        }

		public string DownloadFileName
		{
			get
			{
				return _downloadFileName;
			}
			set
			{
				SetProperty(ref _downloadFileName, value);
			}
		}
	}
}
