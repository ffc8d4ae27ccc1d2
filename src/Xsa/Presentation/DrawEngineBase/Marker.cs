/*
 * Wraps one marker from either the Windows or the WPF draw engine in a single dynamic field, so
 * callers can use one type for both. Implicit conversions go both ways between this wrapper and
 * each engine marker. Every property forwards reads and writes to the wrapped marker, with binding
 * done at run time.
 */
using System;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.BaseColor;
using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    public class Marker
    {
        protected dynamic m_drawEngineType;

        /// <summary>
        /// The SetValue overload is chosen at run time from the argument's actual type, so an
        /// argument of neither marker type throws when called.
        /// </summary>
        public Marker(dynamic drawEngineType)
        {
            SetValue(drawEngineType);
        }

        /// <summary>
        /// The dynamic field is converted to the return type at run time, so this works only when a
        /// WPF marker is held. GetWinValue likewise needs a Windows marker.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.Marker GetWpfValue()
        {
            return m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.Marker GetWinValue()
        {
            return m_drawEngineType;
        }


        public void SetValue(Agilent.SA.Graph.DrawEngine.Marker drawEngineType) //Windows
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Marker drawEngineType) //WPF
        {
            m_drawEngineType = drawEngineType;
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Marker(Marker drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Marker(Marker drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Each conversion in makes a new wrapper, so two wrappers of one marker share its state.
        /// </summary>
        public static implicit operator Marker(Agilent.SA.Graph.DrawEngine.Marker drawEngineType)
        {
            return new Marker(drawEngineType);
        }

        public static implicit operator Marker(Agilent.SA.Graph.DrawEngine.Wpf.Marker drawEngineType)
        {
            return new Marker(drawEngineType);
        }



        /// <summary>
        /// The getter converts the wrapped marker's Color to this project's color type at run time.
        /// </summary>
        public Xsa.Presentation.BaseColor.Color Color 
        { 
            get { return m_drawEngineType.Color; } 
            set { m_drawEngineType.Color = value; }
        }

        public bool IsOnDataPoint
        {
            get { return m_drawEngineType.IsOnDataPoint; }
            set { m_drawEngineType.IsOnDataPoint = value; }
        }

        public MkrShapeType Shape
        {
            get { return m_drawEngineType.Shape; }
            set { m_drawEngineType.Shape = value; }
        }

        public String Text
        {
            get { return m_drawEngineType.Text; }
            set { m_drawEngineType.Text = value; }
        }

        public int Trace
        {
            get { return m_drawEngineType.Trace; }
            set { m_drawEngineType.Trace = value; }
        }
        
        public bool Visible
        {
            get { return m_drawEngineType.Visible; }
            set { m_drawEngineType.Visible = value; }
        }
    }
}
