using System;
using System.Linq;

namespace Xsa.Presentation.DrawEngineBase
{
    /// @cond 
    /// <summary>
    /// Base class for PerimeterUnit which provides a generic object property to work with the WPF or standard Winform version of PerimeterUnit.
    /// </summary>
    public class PerimeterUnit
    {
        /// <summary>
        /// Internal Objection property of Winform or WPF enum type of PerimeterUnit
        /// </summary>
        protected dynamic m_drawEngineType;

        /// <summary>
        /// Constructor to creeate BaseClass with Objection Type
        /// </summary>
        /// <param name="drawEngineType">object Type</param>
        public PerimeterUnit(dynamic drawEngineType)
        {
            // The argument is dynamic, so the SetValue overload is picked at run time from the
            // actual enum type; a value of any other type fails here rather than being stored.
            SetValue(drawEngineType);
        }

        /// <summary>
        /// Method to return WPF version of PerimeterUnit enum
        /// </summary>
        /// <returns>WPF verion of PerimeterUnit enum type</returns>
        public Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit GetWpfValue()
        {
            // Converts only when the stored value is the Winform enum; otherwise the stored value
            // is returned as is, which assumes it is already the WPF enum.
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.PerimeterUnit ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Method to return winform version of PerimeterUnit eunm
        /// </summary>
        /// <returns>winform version of PerimeterUnit enum type</returns>
        public Agilent.SA.Graph.DrawEngine.PerimeterUnit GetWinValue()
        {
            // Mirror of GetWpfValue: only a stored WPF value is converted, and any other stored
            // value is handed back unchanged.
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Method to set Winform version of PerimeterUnit enum
        /// </summary>
        /// <param name="drawEngineType">Winform version of PerimeterUnit enum</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.PerimeterUnit drawEngineType)
        {
            // Stores the enum without converting it, so the original engine type is kept and each
            // getter converts on demand.
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Method to set WPF version of PerimeterUnit enum
        /// </summary>
        /// <param name="drawEngineType">WPF version of PerimeterUnit enum</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicit operator that returns WPF version of PerimeterUnit enum type
        /// </summary>
        /// <param name="drawEngineType">BaseClass PerimeterUnit object</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit(PerimeterUnit drawEngineType)
        {
            // A null wrapper throws here because the conversion always dereferences it.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicit operator that returns Winform version of PerimeterUnit enum type
        /// </summary>
        /// <param name="drawEngineType">BaseClass PerimeterUnit object</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.PerimeterUnit(PerimeterUnit drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicit operator that coverts Winform version of PerimeterUnit enum into BaseClass
        /// </summary>
        /// <param name="drawEngineType">WinformPerimeterUnit Enum</param>
        public static implicit operator PerimeterUnit(Agilent.SA.Graph.DrawEngine.PerimeterUnit drawEngineType)
        {
            // Each implicit conversion allocates a new wrapper, so two wrappers made from the same
            // enum value are distinct objects.
            PerimeterUnit baseClass = new PerimeterUnit(drawEngineType); //return from constructor
            return baseClass;
        }

        /// <summary>
        /// Implicit operator that coverts WPF version of PerimeterUnit enum into BaseClass
        /// </summary>
        /// <param name="drawEngineType">WPF PerimeterUnit Enum</param>
        public static implicit operator PerimeterUnit(Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit drawEngineType)
        {
            PerimeterUnit baseClass = new PerimeterUnit(drawEngineType); //return from constructor
            return baseClass;
        }

        /// <summary>
        /// Method to convert from WPF version of PerimeterUnit to Winform version
        /// </summary>
        /// <param name="drawEngineTypeWpf"></param>
        public static Agilent.SA.Graph.DrawEngine.PerimeterUnit ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit drawEngineTypeWpf)
        {
            // The cast keeps the underlying number, so both enums must define the same value for
            // each member; for example, WPF member 2 becomes the Winform member numbered 2.
            return (Agilent.SA.Graph.DrawEngine.PerimeterUnit)drawEngineTypeWpf;
        }

        /// <summary>
        /// Method to convert from Winform version of PerimeterUnit to WPF version
        /// </summary>
        /// <param name="drawEngineTypeWf"></param>
        public static Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit ConvertToWpf(Agilent.SA.Graph.DrawEngine.PerimeterUnit drawEngineTypeWf)
        {
            // Same numeric cast in the other direction; a member missing from the target enum
            // still converts to its bare number.
            return (Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit)drawEngineTypeWf;
        }
    }
    /// @endcond
}
