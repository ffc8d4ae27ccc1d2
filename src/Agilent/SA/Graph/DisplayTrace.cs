/*
 * Holds one trace for display as a float Y array and, unless the trace is Y-only, a parallel
 * double X array. A Y-only trace does not store X; it derives each X as XFirst + XDelta × index.
 * The indexed Update overloads write single points. The bulk Update overloads copy runs of Y
 * values, and each first trims the count with ClipNumPointsToCopy so that it fits both the source
 * and the destination. The indexer reads a point back as a PointDStr, and ReSize or Clear change
 * the stored length.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Keysight.NativeMemory.Arrays;

namespace Agilent.SA.Graph
{
    // can work with a single x-axis array and multiple y-axis arrays
    // to operate on single trace at a time.
    [DesignerCategory("")]
    public class DisplayTrace
    {
        /// <summary>
        /// Null when the trace was built Y-only.
        /// </summary>
        private SpannedArray<double> m_xArray;
        private SpannedArray<float> m_yArray;
        private double m_xFirst;
        private double m_xDelta;
        /// <summary>
        /// Point count as last set by the constructor or ReSize; the index checks compare against
        /// this rather than the array counts.
        /// </summary>
        private int m_length;
        private bool m_isYTraceOnly;

        public DisplayTrace(int length)
            : this(length, false)
        {
        }

        public DisplayTrace(int length, bool isYTraceOnly)
        {
            if (isYTraceOnly == false)
            {
                m_xArray = new SpannedArray<double>(length);
            }
            m_yArray = new SpannedArray<float>(length);
            m_length = length;
            m_isYTraceOnly = isYTraceOnly;
        }

        /// <summary>
        /// Writes X only when X values are stored; Y is narrowed to float, so any precision beyond
        /// float's is lost.
        /// </summary>
        public void Update(int index, double x, double y)
        {
            if (index > m_length)
                throw new IndexOutOfRangeException();

            if (m_isYTraceOnly == false)
            {
                m_xArray[index] = x;
            }
            m_yArray[index] = (float)y;
        }

        /// <summary>
        /// Writes only Y and leaves any stored X at that index unchanged.
        /// </summary>
        public void Update(int index, double y)
        {
            if (index > m_length)
                throw new IndexOutOfRangeException();

            m_yArray[index] = (float)y;
        }

        /// <summary>
        /// A T[] is an IList&lt;T&gt;, so the list overload of ClipNumPointsToCopy applies; the
        /// clipped count is then copied in one call.
        /// </summary>
        public void Update<T>(T[] srcArray, int srcArrayOffset, int yArrayOffset, int length)
        {
            length = ClipNumPointsToCopy(length,
                srcArray, srcArrayOffset,
                m_yArray, yArrayOffset);            
            
            m_yArray.CopyFrom(srcArray, srcArrayOffset, yArrayOffset, length);
        }

        /// <summary>
        /// NativeArray&lt;float&gt; has its own clip overload, and after clipping the values are
        /// copied one element at a time.
        /// </summary>
        public void Update(NativeArray<float> srcArray, int srcArrayOffset, int yArrayOffset, int length)
        {
            length = ClipNumPointsToCopy(length,
                srcArray, srcArrayOffset,
                m_yArray, yArrayOffset);            
            
            for (int i = srcArrayOffset, j = yArrayOffset; i < srcArrayOffset + length; ++i, ++j)
            {
                m_yArray[j] = srcArray[i];
            }
        }

        public void Update(SpannedArray<float> srcArray, int srcArrayOffset, int yArrayOffset, int length)
        {
            length = ClipNumPointsToCopy(length,
                srcArray, srcArrayOffset,
                m_yArray, yArrayOffset);            
            
            srcArray.CopyTo(m_yArray, srcArrayOffset, yArrayOffset, length);
        }

        public void Update(Keysight.NativeMemory.Arrays.DoubleArray srcArray, int srcArrayOffset, int yArrayOffset, int length)
        {
            length = ClipNumPointsToCopy(length, 
                srcArray, srcArrayOffset, 
                m_yArray, yArrayOffset);
            
            Utils.DoubleArrayExtensions.CopyTo(srcArray, m_yArray, srcArrayOffset, yArrayOffset, length);
        }

        public void Update(SpannedArray<double> srcArray, int srcArrayOffset, int yArrayOffset, int length)
        {
            length = ClipNumPointsToCopy(length,
                srcArray, srcArrayOffset,
                m_yArray, yArrayOffset);
            
            srcArray.CopyTo(m_yArray, srcArrayOffset, yArrayOffset, length);
        }

        /// <summary>
        /// Returns the smallest of three counts: the requested count, the source elements left
        /// after srcArrayOffset and the destination slots left after destArrayOffset. An offset
        /// past the end gives 0. E.g. a request of 100, a source Count of 50 at offset 10 and a
        /// destination Count of 30 at offset 5 give min(100, 40, 25) = 25.
        /// </summary>
        private static int ClipNumPointsToCopy<SRC, DST>(int numPointsToCopy,
            System.Collections.Generic.IList<SRC> srcArray, int srcArrayOffset, 
            System.Collections.Generic.IList<DST> destArray, int destArrayOffset)
        {
            int num = Math.Min(numPointsToCopy, Math.Max(srcArray.Count - srcArrayOffset, 0));
            num = Math.Min(num, Math.Max(destArray.Count - destArrayOffset, 0));
            return num;
        }

        private static int ClipNumPointsToCopy<DST>(int numPointsToCopy,
            NativeArray<float> srcArray, int srcArrayOffset,
            System.Collections.Generic.IList<DST> destArray, int destArrayOffset)
        {
            int num = Math.Min(numPointsToCopy, Math.Max(srcArray.Count - srcArrayOffset, 0));
            num = Math.Min(num, Math.Max(destArray.Count - destArrayOffset, 0));
            return num;
        }

        /// <summary>
        /// X is resized only when it is stored; the Y array and the length always follow.
        /// </summary>
        public void ReSize(int length)
        {
            if (m_isYTraceOnly == false)
            {
                m_xArray.Resize(length);
            }
            m_yArray.Resize(length);
            m_length = length;
        }

        /// <summary>
        /// Empties the trace by resizing it to zero points; the Y-only setting and XFirst/XDelta
        /// are kept.
        /// </summary>
        public void Clear()
        {
            ReSize(0);
        }

        public PointDStr this[int index]
        {
            get
            {
                if (index > m_length)
                    throw new IndexOutOfRangeException();

                // A Y-only trace computes X from XFirst and XDelta; e.g. XFirst 1e9 and XDelta 1e6
                // at index 5 give 1.005e9.
                double x = 0.0;
                if (m_isYTraceOnly == true)
                {
                   x = m_xFirst + m_xDelta * index;
                }
                else
                {
                    x = m_xArray[index];
                }

                // The float Y is widened back to double in the returned point.
                return new PointDStr(x, m_yArray[index]);
            }
        }

        public SpannedArray<double> X
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_xArray;
            }
        }

        public SpannedArray<float> Y
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_yArray;
            }
        }
        public double XFirst
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_xFirst; }

            [System.Diagnostics.DebuggerStepThrough]
            set { m_xFirst = value; }
        }
        public double XDelta
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_xDelta; }

            [System.Diagnostics.DebuggerStepThrough]
            set { m_xDelta = value; }
        }

        public int Length
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_length; }
        }

        public bool IsYTraceOnly
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_isYTraceOnly; }

            // Setting this does not allocate or release the X array, so setting it to false on a
            // trace built Y-only leaves X null; an X array skipped by ReSize is brought to Length.
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (!value && m_xArray != null && m_xArray.Count != m_length) m_xArray.Resize(m_length);
                m_isYTraceOnly = value;
            }
        }
    }
}
