/*
 * Wraps one of two draw-engine Data objects, either the type from the DrawEngine namespace or the
 * one from its Wpf namespace, so callers can work with a single type for both. The wrapped object
 * is stored in a dynamic field, so every indexer, method and property call is bound at runtime
 * against whatever object is held. Implicit conversions in both directions let this wrapper stand
 * in wherever either engine type is expected.
 */
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    public class Data
    {
        /// <summary>
        /// Holds whichever engine object was last passed to SetValue; its runtime type decides
        /// which engine handles each forwarded call.
        /// </summary>
        protected dynamic m_drawEngineType;

        /// <summary>
        /// The argument is dynamic, so the SetValue overload is chosen at runtime from the object's
        /// actual type; an object of neither engine type fails to bind.
        /// </summary>
        public Data(dynamic drawEngineType)
        {
            SetValue(drawEngineType);
        }

        /// <summary>
        /// Forwards to the held object's indexer and converts the result to Trace at runtime.
        /// </summary>
        public Trace this[int inx]
        {
            get { return m_drawEngineType[inx]; }
        }

        /// <summary>
        /// Converts the held object at runtime, so if the wrapper holds the other engine's type the
        /// conversion fails at runtime rather than at compile time; GetWinValue behaves the same
        /// way for the other type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.Data GetWpfValue()
        {
            return m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.Data GetWinValue()
        {
            return m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Data drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Data drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Data(Data drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Data(Data drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Each conversion into Data builds a new wrapper, so converting the same engine object
        /// twice gives two distinct wrappers.
        /// </summary>
        public static implicit operator Data(Agilent.SA.Graph.DrawEngine.Data drawEngineType)
        {
            return new Data(drawEngineType);
        }

        public static implicit operator Data(Agilent.SA.Graph.DrawEngine.Wpf.Data drawEngineType)
        {
            return new Data(drawEngineType);
        }

        /// <summary>
        /// The double and float overloads keep the array's element type, so the runtime binder
        /// picks the matching overload on the engine object.
        /// </summary>
        public void DataSet(double[] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
        {
            m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
        }

        public void DataSet(float[] arrData, bool bComplex, bool bX, int nCnt, int nOffset)
        {
            m_drawEngineType.DataSet(arrData, bComplex, bX, nCnt, nOffset);
        }

        public void DataXYSet(double[] arrX, double[] arrYReal, double[] arrYImag, int nCnt, int nOffset)
        {
            m_drawEngineType.DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
        }

        public void DataXYSet(double[] arrX, float[] arrYReal, float[] arrYImag, int nCnt, int nOffset)
        {
            m_drawEngineType.DataXYSet(arrX, arrYReal, arrYImag, nCnt, nOffset);
        }

        public void Clear()
        {
            m_drawEngineType.Clear();
        }

        /// <summary>
        /// Each property forwards its get and set to the held object's member of the same name,
        /// bound at runtime.
        /// </summary>
        public short BarBase { get { return m_drawEngineType.BarBase; } set { m_drawEngineType.BarBase = value; } }

        public short[] Bars { get { return m_drawEngineType.Bars; } set { m_drawEngineType.Bars = value; } }

        public int[] BarToColors { get { return m_drawEngineType.BarToColors; } set { m_drawEngineType.BarToColors = value; } }

        public int Count { get { return m_drawEngineType.Count; } set { m_drawEngineType.Count = value; } }

        public bool IsDrawOnDataSet { get { return m_drawEngineType.IsDrawOnDataSet; } set { m_drawEngineType.IsDrawOnDataSet = value; } }

        public short PointsPerSymbol { get { return m_drawEngineType.PointsPerSymbol; } set { m_drawEngineType.PointsPerSymbol = value; } }

        public int SegCount { get { return m_drawEngineType.SegCount; } set { m_drawEngineType.SegCount = value; } }

        public short[] Segs { get { return m_drawEngineType.Segs; } set { m_drawEngineType.Segs = value; } }

        public float[] SymStates { get { return m_drawEngineType.SymStates; } set { m_drawEngineType.SymStates = value; } }

        public double XDelta { get { return m_drawEngineType.XDelta; } set { m_drawEngineType.XDelta = value; } }

        public double XFirst { get { return m_drawEngineType.XFirst; } set { m_drawEngineType.XFirst = value; } }

        public short XPointsPerSymbol { get { return m_drawEngineType.XPointsPerSymbol; } set { m_drawEngineType.XPointsPerSymbol = value; } }

        public string XUnit { get { return m_drawEngineType.XUnit; } set { m_drawEngineType.XUnit = value; } }

        public string YUnit { get { return m_drawEngineType.YUnit; } set { m_drawEngineType.YUnit = value; } }
    }
}
