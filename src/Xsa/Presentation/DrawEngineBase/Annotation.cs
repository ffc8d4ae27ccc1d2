/*
 * Wraps an annotation from either the WPF draw engine or the non-WPF draw engine behind one type,
 * so callers can use either engine without branching. The wrapped object sits in a dynamic field,
 * and every property forwards to it through runtime binding. Implicit conversions wrap a native
 * annotation or unwrap it again. The TextPerimeter setter rebuilds a perimeter of the wrong engine
 * variant as the variant the annotation already holds.
 */
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    public class Annotation
    {
        /// <summary>
        /// Holds whichever engine annotation was last set. Members resolve only at runtime, so a
        /// missing member or wrong type fails when it is called, not at compile time.
        /// </summary>
        protected dynamic m_drawEngineType;
        public Annotation(dynamic drawEngineType)
        {
            // The argument is dynamic, so the SetValue overload is picked at runtime from the
            // object's actual type.
            SetValue(drawEngineType);
        }
        public Agilent.SA.Graph.DrawEngine.Wpf.Annotation GetWpfValue()
        {
            // The dynamic field is converted at runtime, so this fails if the wrapper holds the
            // non-WPF variant; GetWinValue fails the same way for the WPF variant.
            return m_drawEngineType;
        }
        public Agilent.SA.Graph.DrawEngine.Annotation GetWinValue()
        {
            return m_drawEngineType;
        }
        public void SetValue(Agilent.SA.Graph.DrawEngine.Annotation drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Annotation drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        /// <summary>
        /// These unwrapping conversions inherit the Get methods' rule: the target type must match
        /// the wrapped variant.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Annotation(Annotation drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }
        public static implicit operator Agilent.SA.Graph.DrawEngine.Annotation(Annotation drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }
        public static implicit operator Annotation(Agilent.SA.Graph.DrawEngine.Annotation drawEngineType)
        {
            // Each conversion creates a new wrapper, so two wrappers of the same annotation are
            // different objects.
            return new Annotation(drawEngineType);
        }
        public static implicit operator Annotation(Agilent.SA.Graph.DrawEngine.Wpf.Annotation drawEngineType)
        {
            return new Annotation(drawEngineType);
        }
        public bool XVisible
        {
            get
            {
                return m_drawEngineType.XVisible;
            }
            set
            {
                m_drawEngineType.XVisible = value;
            }
        }
        public bool YVisible
        {
            get
            {
                return m_drawEngineType.YVisible;
            }
            set
            {
                m_drawEngineType.YVisible = value;
            }
        }
        public Color Color
        {
            get
            {
                return m_drawEngineType.Color;
            }
            set
            {
                m_drawEngineType.Color = value;
            }
        }
        public bool IsLinesTopAuto
        {
            get
            {
                return m_drawEngineType.IsLinesTopAuto;
            }
            set
            {
                m_drawEngineType.IsLinesTopAuto = value;
            }
        }
        public dynamic TextPerimeter
        {
            get
            {
                return m_drawEngineType.TextPerimeter;
            }
            set
            {
                // A perimeter is converted only when its variant differs from the current one; the
                // side values are copied unchanged.
                if (m_drawEngineType.TextPerimeter is Agilent.SA.Graph.DrawEngine.Perimeter && value is Agilent.SA.Graph.DrawEngine.Wpf.Perimeter)
                {
                    var tmp = (Agilent.SA.Graph.DrawEngine.Wpf.Perimeter)value;
                    var d = tmp.Bottom;
                    var l = tmp.Left;
                    var r = tmp.Right;
                    var t = tmp.Top;
                    var u = (PerimeterUnit)tmp.Unit;
                    // The constructor takes left, right, bottom, top, which is not the order the
                    // values were read in. The unit is cast by its numeric value.
                    m_drawEngineType.TextPerimeter = new Agilent.SA.Graph.DrawEngine.Perimeter(l,r,d,t,(Agilent.SA.Graph.DrawEngine.PerimeterUnit)u);
                }
                else if (m_drawEngineType.TextPerimeter is Agilent.SA.Graph.DrawEngine.Wpf.Perimeter && value is Agilent.SA.Graph.DrawEngine.Perimeter)
                {
                    var tmp = (Agilent.SA.Graph.DrawEngine.Perimeter)value;
                    var d = tmp.Bottom;
                    var l = tmp.Left;
                    var r = tmp.Right;
                    var t = tmp.Top;
                    var u = (PerimeterUnit)tmp.Unit;
                    m_drawEngineType.TextPerimeter = new Agilent.SA.Graph.DrawEngine.Wpf.Perimeter(l, r, d, t, (Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit)u);
                }
                else
                {
                    // Same-variant values, and values of any other type, are passed through
                    // unchanged.
                    m_drawEngineType.TextPerimeter = value;
                }
            }
        }
    }
}
