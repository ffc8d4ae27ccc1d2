/*
 * Lets callers use a scale from either the draw engine library or its WPF variant through one
 * type. The scale is stored as dynamic. Each property below forwards its get and set to the member
 * of the same name on that object, which is found at run time. Implicit conversions in both
 * directions let a wrapper go wherever either engine's scale is expected, and let either scale be
 * assigned to a wrapper.
 */
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase 
{
    public class Scale
    {
        /// <summary>
        /// Holds the scale from whichever engine was last set. It is typed as dynamic so that one
        /// field can hold either type, and every member lookup on it is bound at run time.
        /// </summary>
        protected dynamic m_drawEngineType;

        /// <summary>
        /// The argument is dynamic, so the SetValue overload is picked by the argument's run-time
        /// type. A value of neither scale type fails binding at run time, not at compile time.
        /// </summary>
        public Scale(dynamic drawEngineType)
        {
            SetValue(drawEngineType);
        }

        /// <summary>
        /// Converts the held object to the WPF scale at run time, which succeeds only if the held
        /// object is that type or convertible to it. GetWinValue follows the same rule for the
        /// other scale type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.Scale GetWpfValue()
        {
            return m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.Scale GetWinValue()
        {
            return m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Scale drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Scale drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Scale(Scale drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Scale(Scale drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Each conversion builds a new wrapper, so converting the same scale twice gives two
        /// distinct wrapper objects.
        /// </summary>
        public static implicit operator Scale(Agilent.SA.Graph.DrawEngine.Scale drawEngineType)
        {
            return new Scale(drawEngineType);
        }

        public static implicit operator Scale(Agilent.SA.Graph.DrawEngine.Wpf.Scale drawEngineType)
        {
            return new Scale(drawEngineType);
        }

        /// <summary>
        /// A held object that lacks this member fails binding when the property is used, and the
        /// same holds for every property below.
        /// </summary>
        public double InputImpedance
        {
            get { return m_drawEngineType.InputImpedance; }
            set { m_drawEngineType.InputImpedance = value; }
        }

        public bool IsAvgCalc
        {
            get { return m_drawEngineType.IsAvgCalc; }
            set { m_drawEngineType.IsAvgCalc = value; }
        }

        public ScaleLimitType LimitData
        {
            get { return m_drawEngineType.LimitData; }
            set { m_drawEngineType.LimitData = value; }
        }

        public double XAxisMax
        {
            get { return m_drawEngineType.XAxisMax; }
            set { m_drawEngineType.XAxisMax = value; }
        }

        public double XAxisMin
        {
            get { return m_drawEngineType.XAxisMin; }
            set { m_drawEngineType.XAxisMin = value; }
        }

        public XCoordType XCoordinate
        {
            get { return m_drawEngineType.XCoordinate; }
            set { m_drawEngineType.XCoordinate = value; }
        }

        public double XDataMax
        {
            get { return m_drawEngineType.XDataMax; }
            set { m_drawEngineType.XDataMax = value; }
        }

        public double XDataMin
        {
            get { return m_drawEngineType.XDataMin; }
            set { m_drawEngineType.XDataMin = value; }
        }

        public XAxisType XStyle
        {
            get { return m_drawEngineType.XStyle; }
            set { m_drawEngineType.XStyle = value; }
        }

        public BaseType YBaseStyle
        {
            get { return m_drawEngineType.YBaseStyle; }
            set { m_drawEngineType.YBaseStyle = value; }
        }

        public YCoordType YCoordinate
        {
            get { return m_drawEngineType.YCoordinate; }
            set { m_drawEngineType.YCoordinate = value; }
        }

        public double YMax
        {
            get { return m_drawEngineType.YMax; }
            set { m_drawEngineType.YMax = value; }
        }

        public double YMin
        {
            get { return m_drawEngineType.YMin; }
            set { m_drawEngineType.YMin = value; }
        }

        public PeakType YPeakStyle
        {
            get { return m_drawEngineType.YPeakStyle; }
            set { m_drawEngineType.YPeakStyle = value; }
        }

        public double YScaleFactor
        {
            get { return m_drawEngineType.YScaleFactor; }
            set { m_drawEngineType.YScaleFactor = value; }
        }

        public YAxisType YStyle
        {
            get { return m_drawEngineType.YStyle; }
            set { m_drawEngineType.YStyle = value; }
        }
    }


}
