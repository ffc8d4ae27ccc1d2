/*
 * Wraps an X-axis type value that may come from either the WinForms or the WPF draw-engine enum,
 * and stores whichever one was supplied. GetWinValue and GetWpfValue convert it on request by
 * reinterpreting the enum's integer value. The implicit operators let either enum and this wrapper
 * be passed where the other is expected.
 */
using System;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    public class XAxisType
    {
        /// <summary>
        /// The runtime type of this value, WinForms enum or WPF enum, decides whether a getter must
        /// convert it.
        /// </summary>
        protected dynamic m_drawEngineType;

        public XAxisType(dynamic drawEngineType)
        {
            // Because the argument is dynamic, the runtime picks the SetValue overload from the
            // argument's actual type, and an argument that is neither enum fails runtime binding.
            SetValue(drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.XAxisType GetWpfValue()
        {
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.XAxisType ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.XAxisType GetWinValue()
        {
           return m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.XAxisType ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.XAxisType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.XAxisType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        #region Implicit conversions
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.XAxisType(XAxisType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.XAxisType(XAxisType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        public static implicit operator XAxisType(Agilent.SA.Graph.DrawEngine.XAxisType drawEngineType)
        {
            return new XAxisType(drawEngineType);
        }

        public static implicit operator XAxisType(Agilent.SA.Graph.DrawEngine.Wpf.XAxisType drawEngineType)
        {
            return new XAxisType(drawEngineType);
        }
        #endregion Implicit conversions

        #region Type convertions
        public static Agilent.SA.Graph.DrawEngine.XAxisType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.XAxisType drawEngineTypeWpf)
        {
            // Members are matched by numeric value, not by name: a WPF value whose integer is 3
            // becomes the WinForms member with value 3, or an unnamed value 3 if the WinForms enum
            // defines none.
            return (Agilent.SA.Graph.DrawEngine.XAxisType)(int) drawEngineTypeWpf;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.XAxisType ConvertToWpf(Agilent.SA.Graph.DrawEngine.XAxisType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.XAxisType)(int) drawEngineTypeWf;
        }
        #endregion Type convertions
    }
}
