// Stand-in for the instrument framework's memory containers (native and spanned arrays, list
// values) and its decimation routine, over managed arrays.
using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.NativeMemory.Arrays;

namespace Agilent.Common.MemoryManager
{
    /// <summary>A resizable array that copies to and from other arrays with conversion.</summary>
    public class SpannedArray<T> : IList<T>
    {
        private T[] m_items;

        public SpannedArray(int length)
        {
            m_items = new T[length];
        }

        public T this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }

        public int Length { get { return m_items.Length; } }
        public int Count { get { return m_items.Length; } }
        public bool IsReadOnly { get { return false; } }

        public void Resize(int length)
        {
            Array.Resize(ref m_items, length);
        }

        public void CopyFrom<S>(S[] source, int sourceOffset, int offset, int length)
        {
            for (int i = 0; i < length; i++)
            {
                m_items[offset + i] = (T)Convert.ChangeType(source[sourceOffset + i], typeof(T));
            }
        }

        public void CopyTo(SpannedArray<float> destination, int sourceOffset, int offset, int length)
        {
            for (int i = 0; i < length; i++)
            {
                destination[offset + i] = Convert.ToSingle(m_items[sourceOffset + i]);
            }
        }

        public T[] ToArray()
        {
            return (T[])m_items.Clone();
        }

        public int IndexOf(T item) { return Array.IndexOf(m_items, item); }
        public bool Contains(T item) { return IndexOf(item) >= 0; }
        public void CopyTo(T[] array, int arrayIndex) { m_items.CopyTo(array, arrayIndex); }
        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)m_items).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_items.GetEnumerator(); }
        public void Insert(int index, T item) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public void Add(T item) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public bool Remove(T item) { throw new NotSupportedException(); }
    }

    /// <summary>A segment of a managed array.</summary>
    public class ArraySegmentEx<T>
    {
        private readonly T[] m_array;

        public ArraySegmentEx(T[] array, int lowerBound, int length)
        {
            m_array = array;
            InnerLowerBound = lowerBound;
            Length = length;
        }

        public int InnerLowerBound { get; private set; }
        public int Length { get; private set; }

        public T[] InnerArray()
        {
            return m_array;
        }
    }
}

namespace Keysight.NativeMemory.Arrays
{
    /// <summary>A fixed-length array (native memory on the instrument).</summary>
    public class NativeArray<T>
    {
        private readonly T[] m_items;

        public NativeArray(int length)
        {
            m_items = new T[length];
        }

        public T this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }

        public int Length { get { return m_items.Length; } }
        public int Count { get { return m_items.Length; } }
    }

    public class DoubleArray : List<double>
    {
        public DoubleArray(IEnumerable<double> values) : base(values)
        {
        }

        public int Length { get { return Count; } }
    }

    public static class ArrayUtil
    {
        /// <summary>Gives an array of the length asked for, reusing the current one when it fits.</summary>
        public static NativeArray<float> Allocate(NativeArray<float> current, int length)
        {
            return current != null && current.Length == length ? current : new NativeArray<float>(length);
        }

        public static void Release(ref NativeArray<float> array)
        {
            array = null;
        }
    }
}

namespace Keysight.SA.Data
{
    /// <summary>A list value whose data sit in RefArray from RefArrayInnerOffset on.</summary>
    public class SAListValue<T>
    {
        public SAListValue(T[] array, int innerOffset, int length)
        {
            RefArray = array;
            RefArrayInnerOffset = innerOffset;
            Length = length;
        }

        public Array RefArray { get; private set; }
        public int RefArrayInnerOffset { get; private set; }
        public int Length { get; private set; }
    }

    public class NativeSingleListValue
    {
        public NativeSingleListValue(NativeArray<float> array)
        {
            RefArray = array;
        }

        public NativeArray<float> RefArray { get; private set; }
        public int Length { get { return RefArray.Length; } }
    }
}

namespace Agilent.SA.Dsp
{
    public static class MathUtilities
    {
        /// <summary>
        /// Reduces count points of source, from sourceOffset on, into at most destinationLength
        /// points: each bucket of factor points gives its maximum and its minimum, in the order
        /// they occur. Returns the number of points written; factor is source points per written point.
        /// </summary>
        public static int DecimateKeepMaxMin(float[] source, int sourceOffset, int count,
            float[] destination, int destinationOffset, int destinationLength, out double factor)
        {
            return Decimate(i => source[i], sourceOffset, count, (i, v) => destination[i] = v, destinationOffset, destinationLength, out factor);
        }

        public static int DecimateKeepMaxMin(NativeArray<float> source, int sourceOffset, int count,
            NativeArray<float> destination, int destinationOffset, int destinationLength, out double factor)
        {
            return Decimate(i => source[i], sourceOffset, count, (i, v) => destination[i] = v, destinationOffset, destinationLength, out factor);
        }

        private static int Decimate(Func<int, float> read, int sourceOffset, int count,
            Action<int, float> write, int destinationOffset, int destinationLength, out double factor)
        {
            if (count <= destinationLength)
            {
                for (int i = 0; i < count; i++)
                {
                    write(destinationOffset + i, read(sourceOffset + i));
                }
                factor = 1;
                return count;
            }
            int buckets = destinationLength / 2;
            int written = 0;
            for (int b = 0; b < buckets; b++)
            {
                int first = sourceOffset + (int)((long)b * count / buckets);
                int last = sourceOffset + (int)((long)(b + 1) * count / buckets);
                int max = first, min = first;
                for (int i = first + 1; i < last; i++)
                {
                    if (read(i) > read(max)) max = i;
                    if (read(i) < read(min)) min = i;
                }
                write(destinationOffset + written++, read(Math.Min(max, min)));
                write(destinationOffset + written++, read(Math.Max(max, min)));
            }
            factor = (double)count / written;
            return written;
        }
    }
}
