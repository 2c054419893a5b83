/*
 * An observable list capped at BufferSize: adding to a full list first drops the oldest item,
 * under a lock shared with Clear. A BufferSize of -1 lifts the cap.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace NordeTor.BL.Extensions
{
    public class CircularObservableCollection<T> : ObservableCollection<T>
    {
        private object Lock;
        public int BufferSize { get; } = 10;

        public CircularObservableCollection(int bufferSize) : base()
        {
            Lock = new object();
            BufferSize = bufferSize;
        }

        public CircularObservableCollection(IEnumerable<T> items) : base(items)
        {
            Lock = new object();
        }

        /// <summary>
        /// Declared with new, so only calls made through this type are capped; a base-class or
        /// interface reference reaches the unbounded base Add.
        /// </summary>
        public new void Add(T item)
        {
            if (BufferSize == -1)
            {
                base.Add(item);
                return;
            }

            lock (Lock)
            {
                // With BufferSize 3 holding a, b, c, adding d leaves b, c, d; a failed removal is
                // ignored and d still goes in.
                if (Count == BufferSize)
                {
                    try
                    {
                        var collectionItem = Items[0];
                        if (collectionItem != null)
                            RemoveAt(0);
                    }
                    catch
                    {
                    }
                }

                base.Add(item);
            }
        }

        public new void Clear()
        {
            lock (Lock)
            {
                base.Clear();
            }
        }
    }
}
