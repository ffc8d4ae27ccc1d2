using Agilent.SA.Graph.DrawEngine.Wpf;

namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// This class is used to act as a container for the
    /// ReflectToObjects type, while allowing switching between the
    /// Winform DE and the WPF DE at will.
    /// This class has been created to to address the problem of multiple applications
    /// that can be launched in order to compress the space and make more room for introducing new
    /// functionality.
    /// However, to support multi-application environment, as a shortcut-solution, we create an exact
    /// copy of the database class that represent the FrameworkDocumentationObjects that
    /// is tighted into a specific a specific singleDrawEngine at the moment of creation of
    /// the FrameworkDocumentationObject.
    /// </summary>
    public class ReflectToObjectsType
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
        public ReflectToObjectsType(dynamic drawEngineType)
        {
            // Overload choice happens at run time from the argument's real type; an argument that
            // is neither engine enum, including null, throws when bound instead of being stored.
            SetValue(drawEngineType);
        }

        /// <summary>
        /// This method returns the Wpf type
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType GetWpfValue()
        {
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.ReflectToObjectsType)
            {
                // ConvertToWpf is resolved at run time because the field is dynamic; the is check
                // above makes sure it receives the Winform enum.
                return ConvertToWpf(m_drawEngineType);
            }

            // The stored value is already the WPF enum here and goes back unchanged, with the
            // conversion to the declared return type happening at run time.
            return m_drawEngineType;
        }

        /// <summary>
        /// This method returns the Winform type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.ReflectToObjectsType GetWinValue()
        {
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType)
            {
                // Only entered when the WPF enum is stored, so the Winform form is made on each
                // call and never cached.
                return ConvertToWinform(m_drawEngineType);
            }

            // The stored value is already the Winform enum here.
            return m_drawEngineType;
        }

        /// <summary>
        /// Sets the value of the class to be representing the required input value.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.ReflectToObjectsType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Sets the value of the class to be representing the required input value.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicit conversion to WPF type from base class object
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType(ReflectToObjectsType drawEngineType)
        {
            // A null wrapper throws here instead of yielding a default enum value.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicit conversion to WinForms type from base class object
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.ReflectToObjectsType(ReflectToObjectsType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicit conversion to base class object from the WinForms type 
        /// </summary>
        public static implicit operator ReflectToObjectsType(Agilent.SA.Graph.DrawEngine.ReflectToObjectsType drawEngineType)
        {
            // Every implicit conversion from an engine enum allocates a new wrapper, so comparing
            // wrappers by reference does not compare their values.
            return new ReflectToObjectsType(drawEngineType);
        }

        /// <summary>
        /// Implicit conversion to base class object from WPF type
        /// </summary>
        public static implicit operator ReflectToObjectsType(Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType drawEngineType)
        {
            return new ReflectToObjectsType(drawEngineType);
        }

        /// <summary>
        /// Converts Wpf ReflectToObjectsType to the Winform one
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.ReflectToObjectsType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType drawEngineTypeWpf)
        {
            // The conversion casts the underlying number, not the member name, so both enums must
            // give each mode the same number for the result to mean the same mode.
            return (Agilent.SA.Graph.DrawEngine.ReflectToObjectsType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Converts Winform ReflectToObjectsType to the one specific to Wpf DE
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType ConvertToWpf(Agilent.SA.Graph.DrawEngine.ReflectToObjectsType drawEngineTypeWf)
        {
            // Same number-preserving cast from Winform to WPF; a number the WPF enum does not
            // define passes through unchanged.
            return (Agilent.SA.Graph.DrawEngine.Wpf.ReflectToObjectsType)drawEngineTypeWf;
        }
    }
}
