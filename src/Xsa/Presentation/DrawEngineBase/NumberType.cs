/*
 * Holds a number-format value from either the WinForms or the WPF draw-engine library in one
 * object and hands it back as either library's NumberType. Values convert between the two enums by
 * their integer value, and implicit operators let either enum be assigned to this wrapper and the
 * wrapper be passed where either enum is expected.
 */
namespace Xsa.Presentation.DrawEngineBase
{
    public class NumberType
    {
        #region "Protected member"
        protected object m_drawEngineType;
        #endregion

        #region "Constructor"
        public NumberType(object drawEngineType)
        {
            // The dynamic cast makes overload resolution happen at run time on the argument's
            // actual type, so passing anything other than one of the two NumberType enums fails
            // with a binder exception rather than a compile error.
            this.SetValue((dynamic)drawEngineType);
        }
        #endregion

        #region "Get function"
        public Agilent.SA.Graph.DrawEngine.Wpf.NumberType GetWpfValue()
        {
            // Converts only when the stored value belongs to the other library; otherwise it is
            // unboxed as-is.
            return (this.m_drawEngineType is Agilent.SA.Graph.DrawEngine.NumberType) ? ConvertToWpf((Agilent.SA.Graph.DrawEngine.NumberType)this.m_drawEngineType) : (Agilent.SA.Graph.DrawEngine.Wpf.NumberType)this.m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.NumberType GetWinValue()
        {
            return (this.m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.NumberType) ? ConvertToWinform((Agilent.SA.Graph.DrawEngine.Wpf.NumberType)this.m_drawEngineType) : (Agilent.SA.Graph.DrawEngine.NumberType)this.m_drawEngineType;
        }
        #endregion

        #region "Set Fucntion"
        public void SetValue(Agilent.SA.Graph.DrawEngine.NumberType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.NumberType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        #endregion

        #region "Implicit operator override"
        static public implicit operator Agilent.SA.Graph.DrawEngine.Wpf.NumberType(NumberType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        static public implicit operator Agilent.SA.Graph.DrawEngine.NumberType(NumberType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        static public implicit operator NumberType(Agilent.SA.Graph.DrawEngine.NumberType drawEngineType)
        {
            return new NumberType(drawEngineType);
        }

        static public implicit operator NumberType(Agilent.SA.Graph.DrawEngine.Wpf.NumberType drawEngineType)
        {
            return new NumberType(drawEngineType);
        }
        #endregion

        #region "Conversion function"
        static public Agilent.SA.Graph.DrawEngine.NumberType ConvertToWinform( Agilent.SA.Graph.DrawEngine.Wpf.NumberType drawEngineTypeWpf)
        {
            // The mapping goes through int, so it relies on matching numeric values: whichever
            // member is 3 in one enum becomes the member numbered 3 in the other, or an unnamed
            // value if none exists.
            return (Agilent.SA.Graph.DrawEngine.NumberType)(int)drawEngineTypeWpf;
        }

        static public Agilent.SA.Graph.DrawEngine.Wpf.NumberType ConvertToWpf(Agilent.SA.Graph.DrawEngine.NumberType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.NumberType)(int)drawEngineTypeWf;
        }
        #endregion
    }
}
