/*
 * Wraps a bar draw type from either the WinForms or the WPF draw engine enum and returns it as
 * whichever of the two a caller asks for. The value is stored untyped. GetWpfValue and GetWinValue
 * return it unchanged when it already has the requested type, and otherwise convert it through its
 * integer value. Implicit operators in both directions let the wrapper and either enum stand in
 * for one another.
 */
namespace Xsa.Presentation.DrawEngineBase {
    //Dependent on the intially set draw engine type the GetWpfValue() and GetWinValue() functions will return the corresponding DrawEngineType.
    public class BarDrawType {

        //Keep the concrete draw engine type (WinForms or Wpf draw type) here.
        //It lets us use a generic way of getting the DrawEngine type.
        protected dynamic m_drawEngineType;
        /// <summary>
        /// The argument is dynamic, so the SetValue overload is chosen at run time from the value's
        /// actual type. A value of any type other than the two enums fails at that binding.
        /// </summary>
        public BarDrawType(dynamic drawEngineType) {
            this.SetValue(drawEngineType);
        }


        public Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType GetWpfValue() {
            return (m_drawEngineType is Agilent.SA.Graph.DrawEngine.BarDrawType) ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.BarDrawType GetWinValue() {
            return (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType) ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.BarDrawType drawEngineType) {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType drawEngineType) {
            m_drawEngineType = drawEngineType;
        }

        //Implicit conversions
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType(BarDrawType drawEngineType) {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.BarDrawType(BarDrawType drawEngineType) {
            return drawEngineType.GetWinValue();
        }

        public static implicit operator BarDrawType(Agilent.SA.Graph.DrawEngine.BarDrawType drawEngineType) {
            return new BarDrawType(drawEngineType);
        }

        public static implicit operator BarDrawType(Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType drawEngineType) {
            return new BarDrawType(drawEngineType);
        }

        public static Agilent.SA.Graph.DrawEngine.BarDrawType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType drawEngineTypeWpf) {
            // Mapping goes by the underlying integer, not by member name. A WPF value numbered 3
            // becomes the WinForms member numbered 3, so the two enums must keep matching
            // numbering.
            int drawEngineIndex = (int)drawEngineTypeWpf;
            return (Agilent.SA.Graph.DrawEngine.BarDrawType)drawEngineIndex;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType ConvertToWpf(Agilent.SA.Graph.DrawEngine.BarDrawType drawEngineTypeWf) {
            int drawEngineIndex = (int)drawEngineTypeWf;
            return (Agilent.SA.Graph.DrawEngine.Wpf.BarDrawType)drawEngineIndex;
        }
    }
}
