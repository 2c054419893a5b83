/*
 * Declares ScalingInfoModel carrying only the ID inherited from BaseEntityModel.
 */
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    public class ScalingInfoModel:BaseEntityModel
    {
    }
}
