namespace NordeTor.UI.Utilities;

public static class PageUtilities
{
    /// <summary>
    /// Invoke View and ViewModel action
    /// </summary>
    /// <param name="view">This is the view</param>
    /// <param name="action">This is the action</param>
    public static void InvokeViewAndViewModelAction<T>(Object view, Action<T> action) where T : class
    {
        // The action runs only when view is a BindableObject whose BindingContext is a T;
        // otherwise nothing happens.
        var viewRaw = view as BindableObject;

        if (viewRaw != null)
        {
            var context = viewRaw.BindingContext as T;

            if (context != null)
            {
                action(context);
            }
        }
    }
}
