/*
 * Wraps a border-type value from either the WinForms or the WPF draw-engine enum, and hands it
 * back as either one. The value is stored unchanged and converted only when the other enum is
 * asked for. The implicit operators let either enum pass into and out of this class, so code for
 * the two engines can share one value.
 */
using Agilent.SA.Graph.DrawEngine.Wpf;
using System;
using System.Windows;

namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// Border Type
    /// </summary>
    public class BorderType
    {
        /// <summary>
        /// Wpf  DrawEngineType
        /// </summary>
        protected object m_drawEngineType;
        public BorderType(object drawEngineType)
        {
            // The dynamic cast picks the SetValue overload at run time from the argument's actual
            // type; an argument of any other type matches no overload and the binder throws.
            SetValue((dynamic)drawEngineType);
        }
        public Agilent.SA.Graph.DrawEngine.Wpf.BorderType GetWpfValue()
        {
            // A stored WinForms value is converted; a stored WPF value is returned as is.
            return ((m_drawEngineType is Agilent.SA.Graph.DrawEngine.BorderType))
                ? ConvertToWpf((dynamic)m_drawEngineType)
                : (dynamic)m_drawEngineType;
        }
        public Agilent.SA.Graph.DrawEngine.BorderType GetWinValue()
        {
            return ((m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.BorderType))
                ? ConvertToWinform((dynamic)m_drawEngineType)
                : (dynamic)m_drawEngineType;
        }
        public void SetValue(Agilent.SA.Graph.DrawEngine.BorderType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.BorderType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.BorderType(BorderType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }
        public static implicit operator Agilent.SA.Graph.DrawEngine.BorderType(BorderType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }
        public static implicit operator BorderType(Agilent.SA.Graph.DrawEngine.BorderType drawEngineType)
        {
            return new BorderType(drawEngineType);
        }
        public static implicit operator BorderType(Agilent.SA.Graph.DrawEngine.Wpf.BorderType drawEngineType)
        {
            return new BorderType(drawEngineType);
        }
        /// <param name="drawEngineTypeWpf">Wpf type</param>
        public static Agilent.SA.Graph.DrawEngine.BorderType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.BorderType drawEngineTypeWpf)
        {
            // Maps by underlying integer, not by member name: the member valued 3 becomes the
            // member valued 3 in the other enum.
            return (Agilent.SA.Graph.DrawEngine.BorderType)(int)drawEngineTypeWpf;
        }
        /// <param name="drawEngineTypeWf">Winform type</param>
        public static Agilent.SA.Graph.DrawEngine.Wpf.BorderType ConvertToWpf(Agilent.SA.Graph.DrawEngine.BorderType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.BorderType)(int)drawEngineTypeWf;
        }
    }
}
