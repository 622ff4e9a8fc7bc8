/*
 * Fixed-capacity circular FIFO over an array: Enqueue writes at HeadIndex, Dequeue reads at
 * TailIndex, and each index wraps to 0 after slot Size-1 while Count tracks occupancy.
 */
namespace Aura.Engine.PostProcessor.Time
{
    public class BufferQueue<T>
    {
        protected virtual T[] _buffer { get; set; }

        public virtual int TailIndex { get; protected set; } //Начало очерени (голова очереди)
        public virtual int HeadIndex { get; protected set; } //Конец очереди(хвост очереди)
        public virtual int Size { get; private set; } //Макс. размер
        public virtual int Count { get; protected set; } //Текущий размер

        /// <summary>
        /// Leaves _buffer null and Size 0.
        /// </summary>
        protected BufferQueue() { }
        public BufferQueue(int size)
        {
            Size = size;
            _buffer = new T[Size];
        }

        public void Clear()
        {
            // Only resets indices and count; old items stay in the array and Peek still reads
            // them.
            Count = TailIndex = HeadIndex = 0;
        }
        public virtual bool IsEmpty { get { return Count == 0; } }
        public virtual bool IsFull { get { return Count >= Size; } }

        public T Tail { get { return _buffer[TailIndex]; } }
        /// <summary>
        /// This is the slot the next Enqueue writes, not the last item added.
        /// </summary>
        public T Head { get { return _buffer[HeadIndex]; } }

        public T Dequeue()
        {
            // An empty queue returns default(T) rather than throwing.
            if (IsEmpty) return default(T);

            var i = TailIndex;
            //Сдвигаем Tail на 1
            if (TailIndex < Size - 1)
                TailIndex += 1;
            else
                TailIndex = 0;
            Count -= 1; //Уменьшаем размер очереди
            return _buffer[i];
        }
        public bool Enqueue(T item)
        {
            // With Size 3, HeadIndex goes 0→1→2→0 and Count reaches 3, so a fourth Enqueue returns
            // false and drops the item.
            if (IsFull) return false;
            _buffer[HeadIndex] = item;
            //Сдвигаем Head на 1
            if (HeadIndex < Size - 1)
                HeadIndex += 1;
            else
                HeadIndex = 0;
            Count += 1; //Увеличиваем размер
            return true;
        }
        /// <summary>
        /// Takes a raw array index, not an offset from TailIndex.
        /// </summary>
        public T Peek(int index) { return _buffer[index]; }

        public static class PrivateNames
        {
            /// <summary>
            /// Gives the protected member's name as a string via nameof.
            /// </summary>
            public static string _buffer { get { return nameof(BufferQueue<T>._buffer); } }
        }
    }
}
