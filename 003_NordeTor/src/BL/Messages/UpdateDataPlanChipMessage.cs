/*
 * Data is a public field holding the caller's own list reference, so later changes to that list
 * show through.
 */
using System.Collections.Generic;
using NordeTor.UI.Models;

namespace NordeTor.BL.Messages
{
    public class UpdateDataPlanChipMessage : NordeTorMessage
    {
        public List<DataPlanInfoModel> Data;

        public UpdateDataPlanChipMessage(List<DataPlanInfoModel> data)
        {
            Data = data;
        }
    }
}
