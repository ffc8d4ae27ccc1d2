using System;
using System.Linq;

namespace Xsa.Presentation.DrawEngineBase
{
    /// @cond
    /// <summary>
    /// Base class for RefreshType which provides a generic object property to work with the WPF or standard Winform version of RefreshType.
    /// </summary>
    public class RefreshType
    {
        /// <summary>
        /// Internal Objection property of Winform or WPF enum type of RefreshType
        /// </summary>
        protected dynamic m_drawEngineType;

        /// <summary>
        /// Constructor to creeate BaseClass with Objection Type
        /// </summary>
        /// <param name="drawEngineType">object Type</param>
        public RefreshType(dynamic drawEngineType)
        {
            // Run-time overload resolution on the dynamic argument picks the Winform or WPF
            // SetValue; an argument of any other type throws instead of being stored.
            SetValue(drawEngineType);
        }

        /// <summary>
        /// Method to return WPF version of RefreshType enum
        /// </summary>
        /// <returns>WPF verion of RefreshType enum type</returns>
        public Agilent.SA.Graph.DrawEngine.Wpf.RefreshType GetWpfValue()
        {
            // Only a stored Winform value is converted; a WPF value is returned directly through
            // the dynamic field.
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.RefreshType ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Method to return winform version of RefreshType eunm
        /// </summary>
        /// <returns>winform version of RefreshType enum type</returns>
        public Agilent.SA.Graph.DrawEngine.RefreshType GetWinValue()
        {
            // Only a stored WPF value is converted; a Winform value is returned directly.
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.RefreshType ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Method to set Winform version of RefreshType enum
        /// </summary>
        /// <param name="drawEngineType">Winform version of RefreshType enum</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.RefreshType drawEngineType)
        {
            // Stored without conversion so that the getters can tell which engine the value came
            // from.
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Method to set WPF version of RefreshType enum
        /// </summary>
        /// <param name="drawEngineType">WPF version of RefreshType enum</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.RefreshType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicit operator that returns WPF version of RefreshType enum type
        /// </summary>
        /// <param name="drawEngineType">BaseClass RefreshType object</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.RefreshType(RefreshType drawEngineType)
        {
            // Throws on a null wrapper, since GetWpfValue is called on it without a check.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicit operator that returns Winform version of RefreshType enum type
        /// </summary>
        /// <param name="drawEngineType">BaseClass RefreshType object</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.RefreshType(RefreshType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicit operator that coverts Winform version of RefreshType enum into BaseClass
        /// </summary>
        /// <param name="drawEngineType">WinformRefreshType Enum</param>
        public static implicit operator RefreshType(Agilent.SA.Graph.DrawEngine.RefreshType drawEngineType)
        {
            // A fresh wrapper is made on each conversion, so no instance is shared between
            // callers.
            RefreshType baseClass = new RefreshType(drawEngineType); //return from constructor
            return baseClass;
        }

        /// <summary>
        /// Implicit operator that coverts WPF version of RefreshType enum into BaseClass
        /// </summary>
        /// <param name="drawEngineType">WPF RefreshType Enum</param>
        public static implicit operator RefreshType(Agilent.SA.Graph.DrawEngine.Wpf.RefreshType drawEngineType)
        {
            RefreshType baseClass = new RefreshType(drawEngineType); //return from constructor
            return baseClass;
        }

        /// <summary>
        /// Method to convert from WPF version of RefreshType to Winform version
        /// </summary>
        /// <param name="drawEngineTypeWpf"></param>
        public static Agilent.SA.Graph.DrawEngine.RefreshType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.RefreshType drawEngineTypeWpf)
        {
            // The conversion relies on matching numeric values between the two enums, not on
            // matching names.
            return (Agilent.SA.Graph.DrawEngine.RefreshType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Method to convert from Winform version of RefreshType to WPF version
        /// </summary>
        /// <param name="drawEngineTypeWf"></param>
        public static Agilent.SA.Graph.DrawEngine.Wpf.RefreshType ConvertToWpf(Agilent.SA.Graph.DrawEngine.RefreshType drawEngineTypeWf)
        {
           // The numeric cast never fails; a value that has no counterpart in the WPF enum passes
           // through as a plain number.
           return (Agilent.SA.Graph.DrawEngine.Wpf.RefreshType)drawEngineTypeWf;
        }
    }
    /// @endcond
}
