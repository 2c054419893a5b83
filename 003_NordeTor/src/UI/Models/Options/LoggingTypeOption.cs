/*
 * Name and integer value pair for one logging type choice.
 */
namespace NordeTor.UI.Models.Options
{
    public class LoggingTypeOption
    {
        public string? Name 
        { 
            get; 
            set; 
        }
        public int Value 
        { 
            get; 
            set; 
        }
    }
}
