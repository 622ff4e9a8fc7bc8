using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aura.Engine.Util
{
    /// <summary>
    /// Mutations replace the backing list's snapshot and enumeration works over an array copy, so a
    /// foreach is not disturbed by later changes to this list.
    /// </summary>
    public class SafeList<T> : IEnumerable<T>
    {
        private List<T> _lst;
        public int Count => _lst.Count;
        public IReadOnlyCollection<T> Items { get; private set; }

        public SafeList()
        {
            _lst  = new List<T>();
            // Items is a separate copy, rebuilt after every change, so a caller's reference stays
            // as it was.
            Items = new List<T>(_lst);
        }

        public SafeList(List<T> items)
        {
            // The passed list is kept by reference, so outside changes to it reach Count and
            // enumeration but not Items until the next change here.
            _lst  = items;
            Items = new List<T>(items);
        }

        public void Add(T item)
        {
            _lst.Add(item);
            Items = new List<T>(_lst);
        }

        public void Add(List<T> items)
        {
            _lst.AddRange(items);
            Items = new List<T>(_lst);
        }

        public void Add(SafeList<T> safeList)
        {
            _lst.AddRange(safeList._lst);
            Items = new List<T>(_lst);
        }

        public bool Remove(T item)
        {
            bool res = _lst.Remove(item);
            if (res)
                Items = new List<T>(_lst);
            return (res);
        }

        public void Set(List<T> items)
        {
            // Takes the list by reference, like the constructor.
            _lst  = items;
            Items = new List<T>(_lst);
        }

        public void Set(SafeList<T> items)
        {
            // Both SafeLists then share one backing list, so adding to one is seen by the other.
            _lst  = items._lst;
            Items = new List<T>(_lst);
        }

        public bool Any()
        {
            return _lst.Any();
        }

        public IEnumerable<TResult> Select<TResult>(Func<T, TResult> selector)
        {
            // These run lazily over the live list, not a snapshot, so the list must not change
            // while the result is enumerated.
            return _lst.Select(selector);
        }

        public IEnumerable<TResult> Select<TResult>(Func<T, int, TResult> selector)
        {
            return _lst.Select(selector);
        }

        public SafeList<T> Clone()
        {
            // The clone shares the same backing list rather than copying its items.
            return new SafeList<T>(_lst);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            // ToArray takes the snapshot at this call, so one enumeration sees a fixed set of
            // items.
            return new SaveListEnum<T>(_lst.ToArray());
        }
    }

    /// <summary>
    ///     Класс перечислителя в потокобезопастных коллекция SafeList
    /// </summary>
    public sealed class SaveListEnum<T> : IEnumerator<T>
    {
        private T[] _arr_lst;
        private int _position = -1;

        /// <summary>
        ///     Конструктор перечислителя для потокобезопастных коллекция SafeList
        /// </summary>
        /// <param name="list">список для работы в потокобезопастной колекции SafeList</param>
        public SaveListEnum(T[] list)
        {
            _arr_lst = list;
        }

        /// <summary>
        ///     Возвращает следующий за текущим объектом элемент в коллекции SafeList
        /// </summary>
        public bool MoveNext()
        {
            _position++;
            return _position < _arr_lst.Length;
        }

        /// <summary>
        ///     Возвращает, указывает на первый элемент в коллекции SafeList
        /// </summary>
        public void Reset()
        {
            _position = -1;
        }

        /// <summary>
        ///     Недокументированый метод для IEnumerator
        /// </summary>
        object System.Collections.IEnumerator.Current => Current;

        /// <summary>
        ///     Возвращает текущий элемент из потокобезопастной коллекции SafeList
        /// </summary>
        public T Current
        {
            get
            {
                // Reading before MoveNext or after the end reports InvalidOperationException, as
                // IEnumerator expects.
                try
                {
                    return _arr_lst[_position];
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        ///     Удаляет свойства экземпляра класса
        /// </summary>
        public void Dispose()
        {
            // After disposal the array is null, so MoveNext would throw.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Удаляет свойства экземпляра класса
        /// </summary>
        /// <param name="disposing">параметр не используется</param>
        private void Dispose(bool disposing)
        {
            _arr_lst  = null;
            _position = -1;
        }
    }

    public static class SafeListExtension
    {
        /// <summary>
        ///     Extension-метод класса SafeList<T>, который проверяет null возможен ли его перебор и пустоту списка
        /// </summary>
        /// <typeparam name="T">тип элементов в списке </typeparam>
        /// <param name="lst">указатель экземпляра</param>
        /// <returns></returns>
        public static bool TrueAny<T>(this SafeList<T> lst)
        {
            // A null list counts as having no items instead of throwing.
            return lst != null && lst.Any();
        }

        /// <summary>
        ///     Extension-метод класса IEnumerable<T>, который проверяет null возможен ли его перебор и пустоту списка
        /// </summary>
        /// <typeparam name="T">тип элементов в списке </typeparam>
        /// <param name="lst">указатель экземпляра</param>
        /// <returns></returns>
        public static bool TrueAny<T>(this IEnumerable<T> lst)
        {
            return lst != null && lst.Any();
        }
    }
}
