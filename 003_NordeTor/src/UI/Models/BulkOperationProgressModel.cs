/*
 * Tracks one item of a bulk operation for display. Id, Name and SerialNumber are set directly,
 * while Progress, ShouldShowProgress and StatusDisplayValue go through SetProperty, so bound views
 * refresh when those values really change. The IWorkItem being tracked is held in WorkItem beside
 * them.
 */
using LorraVex.Bulk;
using System;

namespace NordeTor.UI.Models
{
    public class BulkOperationProgressModel : ObservableObject
    {
        /// <summary>
        /// Id, Name and SerialNumber assign their fields directly and raise no PropertyChanged, so
        /// a view bound to them keeps the old text if they change later.
        /// </summary>
        string id;

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        string name;


        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }


        string serialNumber;

        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }

        int progress;

        public int Progress
        {
            get
            {
                return progress;
            }

            set
            {
                // Values above 100 are stored as 100, so 150 is shown as 100. Values at or below
                // 100, including negatives, pass through unchanged, and setting the value already
                // stored raises no change event.
                SetProperty(ref progress, value > 100 ? 100 : value);
            }
        }

        bool shouldShowProgress;
        public bool ShouldShowProgress
        {
            get
            {
                return shouldShowProgress;
            }

            set
            {
                SetProperty(ref shouldShowProgress, value);
            }
        }

        string statusDisplayValue;

        public string StatusDisplayValue
        {
            get
            {
                return statusDisplayValue;
            }

            set
            {
                SetProperty(ref statusDisplayValue, value);
            }
        }

        public IWorkItem WorkItem
        {
            get;
            set;
        }      
    }
}
