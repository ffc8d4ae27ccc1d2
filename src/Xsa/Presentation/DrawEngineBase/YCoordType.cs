/*
 * Lets a Y-coordinate type be given and read as either the WinForms or the WPF draw-engine enum.
 * The value is stored in the type it arrived as. Each getter returns it directly or casts it
 * through its integer to the other enum. Implicit operators wrap a raw enum in a new instance and
 * unwrap an instance through the matching getter.
 */
using System;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    public class YCoordType
    {
        protected dynamic m_drawEngineType;

        public YCoordType(dynamic drawEngineType)
        {
            // Overload resolution happens at runtime on the dynamic argument, so passing an int or
            // any non-enum value fails during binding here rather than at compile time.
            SetValue(drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.YCoordType GetWpfValue()
        {
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.YCoordType ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.YCoordType GetWinValue()
        {
           // The type test picks the branch: a stored WPF value is cast to WinForms, and a stored
           // WinForms value is returned without change.
           return m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.YCoordType ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.YCoordType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.YCoordType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        #region Implicit conversions
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.YCoordType(YCoordType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.YCoordType(YCoordType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        public static implicit operator YCoordType(Agilent.SA.Graph.DrawEngine.YCoordType drawEngineType)
        {
            return new YCoordType(drawEngineType);
        }

        public static implicit operator YCoordType(Agilent.SA.Graph.DrawEngine.Wpf.YCoordType drawEngineType)
        {
            // Each implicit conversion allocates a new wrapper, so two wrappers built from the
            // same enum value are distinct objects.
            return new YCoordType(drawEngineType);
        }
        #endregion Implicit conversions

        #region Type convertions
        public static Agilent.SA.Graph.DrawEngine.YCoordType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.YCoordType drawEngineTypeWpf)
        {
            return (Agilent.SA.Graph.DrawEngine.YCoordType)(int) drawEngineTypeWpf;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.YCoordType ConvertToWpf(Agilent.SA.Graph.DrawEngine.YCoordType drawEngineTypeWf)
        {
            // Only the integer value carries over, so both enums must assign the same numbers to
            // corresponding members for this cast to preserve meaning.
            return (Agilent.SA.Graph.DrawEngine.Wpf.YCoordType)(int) drawEngineTypeWf;
        }
        #endregion Type convertions
    }
}
