/*
 * Wraps a graph draw type from either the WinForms or the WPF draw engine enum so that callers can
 * pass one value to either engine. The untyped field keeps whichever enum was set. GetWpfValue and
 * GetWinValue return that value as is when it already matches, and otherwise convert it by integer
 * value. Implicit operators in both directions let the wrapper stand in for either enum, and the
 * array helpers rely on those operators to wrap or unwrap each element.
 */
namespace Xsa.Presentation.DrawEngineBase {
    //Dependent on the intially set draw engine type the GetWpfValue() and GetWinValue() functions will return the corresponding DrawEngineType.
    public class GraphDrawType {

        //Keep the concrete draw engine type (WinForms or Wpf draw type) here.
        //It lets us use a generic way of getting the DrawEngine type.
        protected dynamic m_drawEngineType;
        /// <summary>
        /// Dynamic dispatch selects the SetValue overload from the argument's runtime type, so any
        /// type other than the two enums fails at run time.
        /// </summary>
        public GraphDrawType(dynamic drawEngineType) {
            this.SetValue(drawEngineType);
        }


        public Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType GetWpfValue() {
            return (m_drawEngineType is Agilent.SA.Graph.DrawEngine.GraphDrawType) ? ConvertToWpf(m_drawEngineType) : m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.GraphDrawType GetWinValue() {
            return (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType) ? ConvertToWinform(m_drawEngineType) : m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.GraphDrawType drawEngineType) {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType drawEngineType) {
            m_drawEngineType = drawEngineType;
        }

        //Implicit conversions
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType(GraphDrawType drawEngineType) {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.GraphDrawType(GraphDrawType drawEngineType) {
            return drawEngineType.GetWinValue();
        }

        public static implicit operator GraphDrawType(Agilent.SA.Graph.DrawEngine.GraphDrawType drawEngineType) {
            return new GraphDrawType(drawEngineType);
        }

        public static implicit operator GraphDrawType(Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType drawEngineType) {
            return new GraphDrawType(drawEngineType);
        }

        public static Agilent.SA.Graph.DrawEngine.GraphDrawType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType drawEngineTypeWpf) {
            // Only the integer value carries over. A WPF value numbered 2 becomes the WinForms
            // member numbered 2, whatever that member is named.
            int drawEngineIndex = (int)drawEngineTypeWpf;
            return (Agilent.SA.Graph.DrawEngine.GraphDrawType)drawEngineIndex;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType ConvertToWpf(Agilent.SA.Graph.DrawEngine.GraphDrawType drawEngineTypeWf) {
            int drawEngineIndex = (int)drawEngineTypeWf;
            return (Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType)drawEngineIndex;
        }

        //Arrays
        public static GraphDrawType[] ConvertToGraphDrawTypeArray(Agilent.SA.Graph.DrawEngine.GraphDrawType[] drawEngineType) {
            // A null input array gives a null result, and an empty one gives an empty array. Each
            // element is wrapped through the implicit operator, which builds a new GraphDrawType.
            GraphDrawType[] xsaDrawEngineType = (drawEngineType != null) ? new GraphDrawType[drawEngineType.Length] : null;
            if (xsaDrawEngineType != null) {
                for (int i = 0; i < drawEngineType.Length; i++) {
                    xsaDrawEngineType[i] = drawEngineType[i];
                }
            }
            return xsaDrawEngineType;
        }

        /// <summary>
        /// Works like the WinForms overload, except that each new wrapper holds the WPF value and
        /// converts it only when it is read.
        /// </summary>
        public static GraphDrawType[] ConvertToGraphDrawTypeArray(Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] drawEngineType) {
            GraphDrawType[] xsaDrawEngineType = (drawEngineType != null) ? new GraphDrawType[drawEngineType.Length] : null;
            if (xsaDrawEngineType != null) {
                for (int i = 0; i < drawEngineType.Length; i++) {
                    xsaDrawEngineType[i] = drawEngineType[i];
                }
            }
            return xsaDrawEngineType;
        }

        /// <summary>
        /// Each element is unwrapped through the implicit operator, which calls GetWinValue, so
        /// WPF-backed elements are converted by integer value. A null element throws inside that
        /// operator, and a null array returns null.
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.GraphDrawType[] ConvertToGraphDrawTypeWinformArray(GraphDrawType[] drawEngineType) {
            Agilent.SA.Graph.DrawEngine.GraphDrawType[] drawEngineTypeWinform = (drawEngineType != null) ? new Agilent.SA.Graph.DrawEngine.GraphDrawType[drawEngineType.Length] : null;
            if (drawEngineTypeWinform != null) {
                for (int i = 0; i < drawEngineType.Length; i++) {
                    drawEngineTypeWinform[i] = drawEngineType[i];
                }
            }
            return drawEngineTypeWinform;
        }

        /// <summary>
        /// Mirrors the WinForms version, with GetWpfValue doing the conversion for each element.
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] ConvertToGraphDrawTypeWpfArray(GraphDrawType[] drawEngineType) {
            Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] drawEngineTypeWpf = (drawEngineType != null) ? new Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[drawEngineType.Length] : null;
            if (drawEngineTypeWpf != null) {
                for (int i = 0; i < drawEngineType.Length; i++) {
                    drawEngineTypeWpf[i] = drawEngineType[i];
                }
            }
            return drawEngineTypeWpf;
        }
    }
}
