namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// This class is used to act as a container for the
    /// MarkerShape type, while allowing switching between the
    /// Winform DE and the WPF DE at will.
    /// This class has been created to to address the problem of multiple applications
    /// that can be launched in order to compress the space and make more room for introducing new
    /// functionality.
    /// However, to support multi-application environment, as a shortcut-solution, we create an exact
    /// copy of the database class that represent the FrameworkDocumentationObjects that
    /// is tighted into a specific a specific singleDrawEngine at the moment of creation of
    /// the FrameworkDocumentationObject.
    /// The object was created to process this issue on the marker level
    /// </summary>
    public class MkrShapeType
    {
        /// <summary>
        /// Protected field that stores the value of the WinForm marker of
        /// the WPF marker depending upon the environment
        /// </summary>
        protected dynamic m_drawEngineType;

        /// <summary>
        /// The class constructor require you to specify either WInform or WPF marker type
        /// by indicating the specific type in the call to this constructor.
        /// </summary>
        public MkrShapeType(dynamic drawEngineType)
        {
            // The argument is dynamic, so the SetValue overload is picked at run time from its
            // actual type; a value of any other type, or null, matches neither overload and throws
            // here rather than being stored.
            SetValue(drawEngineType);
        }

        /// <summary>
        /// This method returns the WpfMarker type
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType GetWpfValue()
        {
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.MkrShapeType)
            {
                // The stored value is dynamic, so ConvertToWpf is bound at run time against the
                // Winform enum found by the is check above.
                return ConvertToWpf(m_drawEngineType);
            }

            // Reached when the stored value is already the WPF enum; the dynamic value is
            // converted to the return type at run time.
            return m_drawEngineType;
        }

        /// <summary>
        /// This method returns the WininformMarker type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.MkrShapeType GetWinValue()
        {
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType)
            {
                // Bound at run time to ConvertToWinform because the stored value was just found to
                // be the WPF enum.
                return ConvertToWinform(m_drawEngineType);
            }

            // Reached when the stored value is already the Winform enum and is handed back
            // unchanged.
            return m_drawEngineType;
        }

        /// <summary>
        /// Sets the value of the class to be representing the required input value.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.MkrShapeType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Sets the value of the class to be representing the required input value.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicit conversion to WPF marker from base class object
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType(MkrShapeType drawEngineType)
        {
            // A null wrapper throws here, since the call is made on the argument without a check.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicit conversion to WinForms marker from base class object
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.MkrShapeType(MkrShapeType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicit conversion to base class object from the WinForms marker 
        /// </summary>
        public static implicit operator MkrShapeType(Agilent.SA.Graph.DrawEngine.MkrShapeType drawEngineType)
        {
            // Each conversion from an engine enum builds a new wrapper, so two wrappers made from
            // the same value are separate objects.
            return new MkrShapeType(drawEngineType);
        }

        /// <summary>
        /// Implicit conversion to base class object from WPF marker
        /// </summary>
        public static implicit operator MkrShapeType(Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType drawEngineType)
        {
            return new MkrShapeType(drawEngineType);
        }

        /// <summary>
        /// Converts Wpf MkrShapeType to the Winform one
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.MkrShapeType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType drawEngineTypeWpf)
        {
            // This is a plain enum cast, so the numeric value is kept and the member name is not
            // matched; a value not defined in the Winform enum still comes through as a bare
            // number.
            return (Agilent.SA.Graph.DrawEngine.MkrShapeType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Converts Winform MkrShapeType to the one specific to Wpf DE
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType ConvertToWpf(Agilent.SA.Graph.DrawEngine.MkrShapeType drawEngineTypeWf)
        {
            // Same numeric cast the other way; the result is only the same shape when both enums
            // give it the same number.
            return (Agilent.SA.Graph.DrawEngine.Wpf.MkrShapeType)drawEngineTypeWf;
        }
    }
}
