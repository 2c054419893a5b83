/*
 * Declares an expansion flag and a close call that takes an object argument.
 */
namespace NordeTor.UI.Utilities.DynamicUI
{
    public interface IExpanderAware
    {
        bool IsExpanded { get; }
        void CloseExpander(object except);
    }
}
