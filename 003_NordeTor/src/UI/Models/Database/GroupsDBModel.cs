/*
 * Device group row holding only a GroupName beside the ID.
 */
namespace NordeTor.UI.Models.Database
{
    public class GroupsDBModel : BaseEntityModel
    {
        public string GroupName
        {
            get;set;
        }
    }
}
