/*
 * Holds a Y-axis type as either the WinForms or the WPF draw-engine enum and converts between the
 * two on demand by casting through int. The stored flavour never changes after SetValue; each
 * getter returns it unchanged when it already matches and converts it otherwise. Implicit
 * conversions in both directions route through these getters and the dynamic constructor.
 */
using System;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    public class YAxisType
    {
        /// <summary>
        /// Stored as dynamic so that one field can hold either enum type.
        /// </summary>
        protected dynamic m_drawEngineType;

        public YAxisType(dynamic drawEngineType)
        {
            SetValue(drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.YAxisType GetWpfValue()
        {
            // A WPF value is returned as is, while a WinForms value is converted before it is
            // returned, so callers always receive the WPF type.
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.YAxisType ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.YAxisType GetWinValue()
        {
           return m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.YAxisType ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.YAxisType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.YAxisType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        #region Implicit conversions
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.YAxisType(YAxisType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.YAxisType(YAxisType drawEngineType)
        {
            // This dereferences the wrapper, so converting a null YAxisType throws
            // NullReferenceException.
            return drawEngineType.GetWinValue();
        }

        public static implicit operator YAxisType(Agilent.SA.Graph.DrawEngine.YAxisType drawEngineType)
        {
            // The stored value keeps its WinForms type until a WPF value is requested.
            return new YAxisType(drawEngineType);
        }

        public static implicit operator YAxisType(Agilent.SA.Graph.DrawEngine.Wpf.YAxisType drawEngineType)
        {
            return new YAxisType(drawEngineType);
        }
        #endregion Implicit conversions

        #region Type convertions
        public static Agilent.SA.Graph.DrawEngine.YAxisType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.YAxisType drawEngineTypeWpf)
        {
            return (Agilent.SA.Graph.DrawEngine.YAxisType)(int) drawEngineTypeWpf;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.YAxisType ConvertToWpf(Agilent.SA.Graph.DrawEngine.YAxisType drawEngineTypeWf)
        {
            // For example, a WinForms value with integer 1 becomes whatever WPF member has integer
            // 1; names are not compared.
            return (Agilent.SA.Graph.DrawEngine.Wpf.YAxisType)(int) drawEngineTypeWf;
        }
        #endregion Type convertions
    }
}
