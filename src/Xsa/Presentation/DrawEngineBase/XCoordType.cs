using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// This class is used to act as a container for the
    /// XCoord type, while allowing switching between the
    /// Winform DE and the WPF DE at will.
    /// This class has been created to to address the problem of multiple applications
    /// that can be launched in order to compress the space and make more room for introducing new
    /// functionality.
    /// However, to support multi-application environment, as a shortcut-solution, we create an exact
    /// copy of the database class that represent the FrameworkDocumentationObjects that
    /// is tighted into a specific a specific singleDrawEngine at the moment of creation of
    /// the FrameworkDocumentationObject.
    /// </summary>
    public class XCoordType
    {
        /// <summary>
        /// Protected field that stores the value of the WinForm type or
        /// the WPF type depending upon the environment
        /// </summary>
        protected dynamic m_drawEngineType;

        /// <summary>
        /// The class constructor require you to specify either WInform or WPF type
        /// by indicating the specific type in the call to this constructor.
        /// </summary>
        public XCoordType(dynamic drawEngineType)
        {
            // Because the argument is dynamic, the run-time type picks the SetValue overload; a
            // value that is neither engine enum, or null, throws here.
            SetValue(drawEngineType);
        }

        /// <summary>
        /// This method returns the Wpf type
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.XCoordType GetWpfValue()
        {
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.XCoordType)
            {
                // Resolved at run time against the Winform enum that the is check found in the
                // dynamic field.
                return ConvertToWpf(m_drawEngineType);
            }

            // The stored value is already the WPF enum and is converted to the return type at run
            // time.
            return m_drawEngineType;
        }

        /// <summary>
        /// This method returns the Winform type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.XCoordType GetWinValue()
        {
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.XCoordType)
            {
                // Only taken when the WPF enum is stored; the Winform value is produced again on
                // every call.
                return ConvertToWinform(m_drawEngineType);
            }

            // The stored value is already the Winform enum.
            return m_drawEngineType;
        }

        /// <summary>
        /// Sets the value of the class to be representing the required input value.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.XCoordType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Sets the value of the class to be representing the required input value.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.XCoordType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicit conversion to WPF type from base class object
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.XCoordType(XCoordType drawEngineType)
        {
            // A null wrapper throws here, since the call is made on the argument without a check.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicit conversion to WinForms type from base class object
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.XCoordType(XCoordType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicit conversion to base class object from the WinForms type 
        /// </summary>
        public static implicit operator XCoordType(Agilent.SA.Graph.DrawEngine.XCoordType drawEngineType)
        {
            // Each conversion from an engine enum creates a separate wrapper object.
            return new XCoordType(drawEngineType);
        }

        /// <summary>
        /// Implicit conversion to base class object from WPF type
        /// </summary>
        public static implicit operator XCoordType(Agilent.SA.Graph.DrawEngine.Wpf.XCoordType drawEngineType)
        {
            return new XCoordType(drawEngineType);
        }

        /// <summary>
        /// Converts Wpf XCoordType to the Winform one
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.XCoordType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.XCoordType drawEngineTypeWpf)
        {
            // Enum-to-enum casts keep the underlying number, so the x-coordinate types must share
            // numbers in both engines for the mapping to hold.
            return (Agilent.SA.Graph.DrawEngine.XCoordType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Converts Winform XCoordType to the one specific to Wpf DE
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.Wpf.XCoordType ConvertToWpf(Agilent.SA.Graph.DrawEngine.XCoordType drawEngineTypeWf)
        {
            // Same numeric cast from Winform to WPF; undefined numbers pass through without an
            // error.
            return (Agilent.SA.Graph.DrawEngine.Wpf.XCoordType)drawEngineTypeWf;
        }
    }
}
