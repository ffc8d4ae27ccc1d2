/*
 * Passes symbol types and trace style settings between this wrapper and the draw engine object
 * held in m_drawEngineType. Symbol type arrays are converted between the wrapper's SymbolDrawType
 * and the engine's two element types. m_symTypes keeps the last converted copy. Each setter writes
 * back in whichever array type the engine currently holds, so the engine's element type stays the
 * same across calls. The style properties pass straight through to the engine, with no copy kept
 * here.
 */
namespace Xsa.Presentation.DrawEngineBase
{
    public partial class Draw
    {
        #region public functions
        // Choose a SymTypes dynamically
        public void GetSymTypes(out SymbolDrawType[] drawEngineType)
        {
            // This reads from the engine on every call and refreshes the m_symTypes cache, so a
            // change made directly on the engine shows up here too.
            m_symTypes = SymbolDrawType.ConvertToSymbolDrawTypeArray(m_drawEngineType.SymTypes);
            drawEngineType = m_symTypes;
        }

        public void SetSymTypes(Agilent.SA.Graph.DrawEngine.SymbolDrawType[] drawEngineType)
        {
            m_symTypes = SymbolDrawType.ConvertToSymbolDrawTypeArray(drawEngineType);

            // The runtime type of the engine's current array decides the output form, not the
            // input type. A WPF-typed input is still written in the non-WPF form when the engine
            // holds that form, and the reverse holds as well.
            if (m_drawEngineType.SymTypes is Agilent.SA.Graph.DrawEngine.SymbolDrawType[])
            {
                // A null converted array gives a zero-length array, so this method never hands
                // null to the engine.
                Agilent.SA.Graph.DrawEngine.SymbolDrawType[] tmpdrawEngineType = new Agilent.SA.Graph.DrawEngine.SymbolDrawType[m_symTypes == null ? 0 : m_symTypes.Length];
                if (m_symTypes != null)
                {
                    for (int i = 0; i < m_symTypes.Length; i++)
                    {
                        // Each element is converted by an explicit cast, keeping the order and
                        // length of m_symTypes.
                        tmpdrawEngineType[i] = (Agilent.SA.Graph.DrawEngine.SymbolDrawType)m_symTypes[i];
                    }
                }
                m_drawEngineType.SymTypes = tmpdrawEngineType;
            }
            else
            {
                // This branch also runs when the engine's SymTypes is null, because the `is` test
                // fails on null, so a null engine array becomes the WPF form.
                Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] tmpdrawEngineType = new Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[m_symTypes == null ? 0 : m_symTypes.Length];
                if (m_symTypes != null)
                {
                    for (int i = 0; i < m_symTypes.Length; i++)
                    {
                        tmpdrawEngineType[i] = (Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType)m_symTypes[i];
                    }
                }
                m_drawEngineType.SymTypes = tmpdrawEngineType;
            }
        }

        public void SetSymTypes(Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] drawEngineType)
        {
            m_symTypes = SymbolDrawType.ConvertToSymbolDrawTypeArray(drawEngineType);

            // This uses the same branching as the other overload; only the input element type
            // differs.
            if (m_drawEngineType.SymTypes is Agilent.SA.Graph.DrawEngine.SymbolDrawType[])
            {
                Agilent.SA.Graph.DrawEngine.SymbolDrawType[] tmpdrawEngineType = new Agilent.SA.Graph.DrawEngine.SymbolDrawType[m_symTypes == null ? 0 : m_symTypes.Length];
                if (m_symTypes != null)
                {
                    for (int i = 0; i < m_symTypes.Length; i++)
                    {
                        tmpdrawEngineType[i] = (Agilent.SA.Graph.DrawEngine.SymbolDrawType)m_symTypes[i];
                    }
                }
                m_drawEngineType.SymTypes = tmpdrawEngineType;
            }
            else
            {
                Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] tmpdrawEngineType = new Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[m_symTypes == null ? 0 : m_symTypes.Length];
                if (m_symTypes != null)
                {
                    for (int i = 0; i < m_symTypes.Length; i++)
                    {
                        tmpdrawEngineType[i] = (Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType)m_symTypes[i];
                    }
                }
                m_drawEngineType.SymTypes = tmpdrawEngineType;
            }
        }

        public void SetSymTypes(SymbolDrawType[] drawEngineType)
        {
            // The engine gets the array in its own form, as from the other overloads.
            SetSymTypes(SymbolDrawType.ConvertToSymbolDrawTypeWinformArray(drawEngineType));
        }

        /// <summary>
        /// The array is built by GetAltColors on each read, and there is no setter for it here.
        /// </summary>
        public Xsa.Presentation.BaseColor.Color[] AltColor
        {
            get
            {
                Xsa.Presentation.BaseColor.Color[] tColor;
                GetAltColors(out tColor);
                return tColor;
            }
        }
        public Xsa.Presentation.BaseColor.Color AvgColor
        {
            // Reads and writes go directly to the engine object, so anything else sharing
            // m_drawEngineType sees the same value at once.
            get { return m_drawEngineType.AvgColor; }
            set { m_drawEngineType.AvgColor = value; }
        }
        public float AvgLineWidth
        {
            get { return m_drawEngineType.AvgLineWidth; }
            set { m_drawEngineType.AvgLineWidth = value; }
        }
        public BarDrawType BarType
        {
            get { return m_drawEngineType.BarType; }
            set { m_drawEngineType.BarType = value; }
        }
        /// <summary>
        /// The array is filled by GetColor on each read, and like AltColor it has no setter.
        /// </summary>
        public Xsa.Presentation.BaseColor.Color[] Color
        {
            get
            {
                Xsa.Presentation.BaseColor.Color[] tColor;
                GetColor(out tColor);
                return tColor;
            }
        }

        public DrawLimitType DrawLimit
        {
            // This is a pass-through like the other style properties, with no validation or local
            // state in this class.
            get { return m_drawEngineType.DrawLimit; }
            set { m_drawEngineType.DrawLimit = value; }
        }
        public bool IsMinMaxConnect
        {
            get { return m_drawEngineType.IsMinMaxConnect; }
            set { m_drawEngineType.IsMinMaxConnect = value; }
        }
        public bool IsOnlySymbols
        {
            get { return m_drawEngineType.IsOnlySymbols; }
            set { m_drawEngineType.IsOnlySymbols = value; }
        }
        #endregion
    }
}
