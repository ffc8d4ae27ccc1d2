/*
 * Wraps a marker collection from either the plain or the WPF draw engine behind one type, so
 * callers need not know which engine made it. The engine object is held as dynamic, and every
 * property and the indexer forward to it with member lookup resolved at runtime. The implicit
 * conversions let the wrapper and either engine type stand in for each other.
 */
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    public class Markers
    {
        /// <summary>
        /// Holds whichever engine object was set last; being dynamic, a member it lacks fails only
        /// when used, not at compile time.
        /// </summary>
        protected dynamic m_drawEngineType = null;

        public Markers(object drawEngineType)
        {
            // The cast to dynamic lets the object's runtime type pick the SetValue overload; an
            // object of neither engine type makes this call throw a runtime binder exception.
            SetValue((dynamic)drawEngineType);
        }

        /// <summary>
        /// The conversion is checked at runtime, so calling this while a plain-engine object is
        /// held throws; match the getter to the engine in use.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.Markers GetWpfValue()
        {
            return m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.Markers GetWinValue()
        {
            return m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Markers drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Markers drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Both outward conversions just call the getters and carry the same runtime type check.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Markers(Markers drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Markers(Markers drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Each conversion builds a new wrapper, so converting one engine object twice gives two
        /// wrappers over the same collection.
        /// </summary>
        public static implicit operator Markers(Agilent.SA.Graph.DrawEngine.Markers drawEngineType)
        {
            return new Markers(drawEngineType);
        }

        public static implicit operator Markers(Agilent.SA.Graph.DrawEngine.Wpf.Markers drawEngineType)
        {
            return new Markers(drawEngineType);
        }

        public int Active
        {
            set { m_drawEngineType.Active = value; }
            get { return m_drawEngineType.Active; }
        }

        public Presentation.BaseColor.Color Color
        {
            set { m_drawEngineType.Color = value; }
            get { return m_drawEngineType.Color; }
        }

        public int Count
        {
            set { m_drawEngineType.Count = value; }
            get { return m_drawEngineType.Count; }
        }

        public Presentation.BaseColor.Color CrossHairColor
        {
            set { m_drawEngineType.CrossHairColor = value; }
            get { return m_drawEngineType.CrossHairColor; }
        }

        public bool IsAnnotVisible
        {
            set { m_drawEngineType.IsAnnotVisible = value; }
            get { return m_drawEngineType.IsAnnotVisible; }
        }

        public bool IsBarConsolidate
        {
            set { m_drawEngineType.IsBarConsolidate = value; }
            get { return m_drawEngineType.IsBarConsolidate; }
        }

        public bool IsCustom
        {
            set { m_drawEngineType.IsCustom = value; }
            get { return m_drawEngineType.IsCustom; }
        }

        public bool IsKeyEnable
        {
            set { m_drawEngineType.IsKeyEnable = value; }
            get { return m_drawEngineType.IsKeyEnable; }
        }

        public bool IsMouseEnable
        {
            set { m_drawEngineType.IsMouseEnable = value; }
            get { return m_drawEngineType.IsMouseEnable; }
        }

        public float LineWidth
        {
            set { m_drawEngineType.LineWidth = value; }
            get { return m_drawEngineType.LineWidth; }
        }

        /// <summary>
        /// Bounds checks and conversion of the element to Marker happen at runtime.
        /// </summary>
        public Marker this[int inx]
        {
            get
            {
                return m_drawEngineType[inx];
            }
        }
    }
}
