using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Settings
{
    /// <summary>
    /// Inclusive range of integers from Start to End; an End below Start yields no elements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IntRange : IEnumerable<int>
    {
        private int m_start;
        private int m_end;

        public int Start
        {
            get => m_start;
            set => m_start = value;
        }

        public int End
        {
            get => m_end;
            set => m_end = value;
        }

        public IntRange(int start, int end)
        {
            Start = start;
            End = end;
        }

        public IEnumerator<int> GetEnumerator()
        {
            // A new enumerator is made per call, so separate loops over one range do not share
            // position.
            return new Enumerator(Start, End);
        }

        [ExcludeFromCodeCoverage]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class Enumerator : IEnumerator<int>
        {
            private readonly int m_start;
            private readonly int m_end;
            private int m_current;

            public Enumerator(int x, int y)
            {
                m_start = x;
                m_end = y;
                // Starts one before Start so the first MoveNext lands on Start.
                m_current = m_start - 1;
            }

            public void Dispose()
            {
            }

            /// <summary>
            /// Advances the enumerator to the next element of the collection.
            /// </summary>
            /// <returns>
            /// True if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
            /// </returns>
            public bool MoveNext()
            {
                // At End equal to int.MaxValue the increment overflows to int.MinValue when
                // unchecked, so the enumeration never ends.
                m_current++;
                return m_current <= m_end;
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void Reset()
            {
                // Restores the pre-first position so MoveNext begins again at Start.
                m_current = m_start - 1;
            }

            [ExcludeFromCodeCoverage]
            object IEnumerator.Current => Current;

            /// <summary>
            /// Gets the element in the collection at the current position of the enumerator.
            /// </summary>
            /// <returns>
            /// The element in the collection at the current position of the enumerator.
            /// </returns>
            public int Current => m_current;

        }
    }
}
