/*
 * Adds an extension method that turns any sequence into an ObservableRangeCollection.
 */
namespace LorraVex.Utilities
{
    /// <summary>
    /// An extension for <see cref="IEnumerable{T}"/>.
    /// </summary>
    /// <remarks>
    /// Itroduces the <c>ToObservableRangeCollection</c> method to <see cref="IEnumerable{T}"/>.
    /// </remarks>
    public static class ObservableRangeCollectionExtensions
    {
        /// <summary>
        /// Converts the <paramref name="collection"/> into an <see cref="ObservableRangeCollection{T}"/>.
        /// </summary>
        /// <typeparam name="T">Any type of object.</typeparam>
        /// <param name="collection">The extended <see cref="IEnumerable{T}"/>.</param>
        /// <returns>An <see cref="ObservableRangeCollection{T}"/> containing items from the <paramref name="collection"/>.</returns>
        public static ObservableRangeCollection<T> ToObservableRangeCollection<T>(this IEnumerable<T> collection)
        {
            // Each call returns a new collection built from the items the sequence yields at that
            // moment.
            return new ObservableRangeCollection<T>(collection);
        }
    }
}
