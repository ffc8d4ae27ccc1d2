/*
 * Wraps one of two draw-engine trace objects (the Wpf-namespace Trace or the other Trace) behind a
 * single type, so calling code can work with either engine. The wrapped object is held as dynamic,
 * so every property and method here is bound at run time against whichever object is stored. The
 * implicit conversions let engine traces and this wrapper be passed where the other is expected.
 */
using System;

namespace Xsa.Presentation.DrawEngineBase
{
	public class Trace
	{
		/// <summary>
		/// Because this is dynamic, a member missing on the stored object, or an argument its
		/// members cannot take, compiles but fails at run time with a binder exception.
		/// </summary>
		protected dynamic m_drawEngineType;

		/// <summary>
		/// The argument is dynamic, so the SetValue overload is chosen at run time from the
		/// object's actual type; an object of neither trace type fails there.
		/// </summary>
		public Trace(dynamic drawEngineType)
		{
			SetValue(drawEngineType);
		}		
        /// <summary>
        /// The return converts the dynamic field to the Wpf type at run time, so calling this while
        /// the other engine's trace is stored throws rather than returning null.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.Trace GetWpfValue()
        {
            return m_drawEngineType;
        }
        /// <summary>
        /// Mirror of GetWpfValue: it only succeeds when the stored object is the non-Wpf engine
        /// trace.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Trace GetWinValue()
        {
            return m_drawEngineType;
        }
        /// <summary>
        /// Replaces the wrapped object in place, so any code holding this wrapper sees the new
        /// trace from then on.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Trace drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Trace drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        /// <summary>
        /// Unwrapping is implicit, but it goes through GetWpfValue, so a wrapper around the other
        /// engine's trace throws at the point of assignment.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Trace(Trace drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }
        public static implicit operator Agilent.SA.Graph.DrawEngine.Trace(Trace drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }
        /// <summary>
        /// Each conversion into the wrapper builds a new instance, so two conversions of the same
        /// engine trace give two separate wrappers sharing one underlying object.
        /// </summary>
        public static implicit operator Trace(Agilent.SA.Graph.DrawEngine.Trace drawEngineType)
        {
            return new Trace(drawEngineType);
        }
        public static implicit operator Trace(Agilent.SA.Graph.DrawEngine.Wpf.Trace drawEngineType)
        {
            return new Trace(drawEngineType);
        }

        /// <summary>
        /// This and the properties below read and write straight through to the wrapped object with
        /// no caching, so values always reflect its current state.
        /// </summary>
        public int AltLimitTraceLower
		{
			get { return m_drawEngineType.AltLimitTraceLower; }
			set { m_drawEngineType.AltLimitTraceLower = value; }
		}
		public int AltLimitTraceUpper
		{
			get { return m_drawEngineType.AltLimitTraceUpper; }
			set { m_drawEngineType.AltLimitTraceUpper = value; }
		}
		public int[] AltRegions
		{
			get { return m_drawEngineType.AltRegions; }
			set { m_drawEngineType.AltRegions = value; }
		}
		public bool CanBeAutoScaled
		{
			get { return  m_drawEngineType.CanBeAutoScaled; }
			set { m_drawEngineType.CanBeAutoScaled = value; }
		}
		public int CordMask
		{
			get { return m_drawEngineType.CordMask; }
			set { m_drawEngineType.CordMask = value; }
		}
		/// <summary>
		/// Count, DataAsSet, IsComplex and IsX are exposed read-only here, although the DataSet
		/// calls pass related flags and counts.
		/// </summary>
		public int Count
		{
			get { return m_drawEngineType.Count; }
		}
		public double[] DataAsSet
		{
			get { return m_drawEngineType.DataAsSet; }
		}
		public int[] DispRegions
		{
			get { return m_drawEngineType.DispRegions; }
			set { m_drawEngineType.DispRegions = value; }
		}
		public bool IsComplex
		{
			get { return m_drawEngineType.IsComplex; }
		}
		public bool IsMinMax
		{
			get { return m_drawEngineType.IsMinMax; }
			set { m_drawEngineType.IsMinMax = value; }
		}
		public bool IsX
		{
			get { return m_drawEngineType.IsX; }
		}
		public bool IsXScaled
		{
			get { return  m_drawEngineType.IsXScaled; }
			set { m_drawEngineType.IsXScaled = value; }
		}
		public int[] MgnRegions
		{
			get { return m_drawEngineType.MgnRegions; }
			set { m_drawEngineType.MgnRegions = value; }
		}
		public int MgnTraceLower
		{
			get { return m_drawEngineType.MgnTraceLower; }
			set { m_drawEngineType.MgnTraceLower = value; }
		}
		public int MgnTraceUpper
		{
			get { return m_drawEngineType.MgnTraceUpper; }
			set { m_drawEngineType.MgnTraceUpper = value; }
		}
		public int SegCount
		{
			get { return m_drawEngineType.SegCount; }
			set { m_drawEngineType.SegCount = value; }
		}
		public double XDelta
		{
			get { return m_drawEngineType.XDelta; }
			set { m_drawEngineType.XDelta = value; }
		}
		public double XFirst
		{
			get { return m_drawEngineType.XFirst; }
			set { m_drawEngineType.XFirst = value; }
		}
		public void Clear()
		{
			m_drawEngineType.Clear();
		}

		/// <summary>
		/// Each DataSet overload forwards all arguments unchanged; the wrapped object's matching
		/// overload is picked at run time from the argument types.
		/// </summary>
		public void DataSet(double[] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		public void DataSet(double[][] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		public void DataSet(float[] arrData, bool bComplex, bool	bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		public void DataSet(float[][] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		/// <summary>
		/// Unlike its neighbours, this overload passes a single int rather than an array as the
		/// data argument.
		/// </summary>
		public void DataSet(int arrData, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		public void DataSet(int[] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		public void DataSet(short[] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
		}

		/// <summary>
		/// The extra nFloats argument travels with the raw pointer, since an IntPtr carries no
		/// length of its own.
		/// </summary>
		public void DataSet(IntPtr arrData, int nFloats, bool bComplex, bool bX, int nCnt, int nOffset)
		{
			m_drawEngineType.DataSet(arrData, nFloats, bComplex, bX, nCnt, nOffset);
		}

		/// <summary>
		/// Both DataXScrollSet overloads pass a scroll flag in place of the offset that DataSet
		/// takes.
		/// </summary>
		public void DataXScrollSet(double[] arrData, bool bComplex, bool bX, int nCnt, bool bScroll)
		{
			m_drawEngineType.DataXScrollSet(arrData, bComplex, bX, nCnt, bScroll);
		}

		public void DataXScrollSet(float[] arrData, bool bComplex, bool bX, int nCnt, bool bScroll)
		{
			m_drawEngineType.DataXScrollSet(arrData, bComplex, bX, nCnt, bScroll);
		}

		/// <summary>
		/// The X values are double in every DataXYSet overload, while the Y arrays may be double or
		/// float, with jagged-array forms for both.
		/// </summary>
		public void DataXYSet(double[] arrX, double[] arrYReal, double[] arrYImag, int nCnt, int nOffset)
		{
			m_drawEngineType.DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
		}

		public void DataXYSet(double[] arrX, float[] arrYReal, float[] arrYImag, int nCnt, int nOffset)
		{
			m_drawEngineType.DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
		}

		public void DataXYSet(double[][] arrX, double[][] arrYReal, double[][] arrYImag, int nCnt, int nOffset)
		{
			m_drawEngineType.DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
		}

		public void DataXYSet(double[][] arrX, float[][] arrYReal, float[][] arrYImag, int nCnt, int nOffset)
		{
			m_drawEngineType.DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
		}
	}
}
