/*
 * Moves line-type and symbol-type arrays between the draw engine in m_drawEngineType and the
 * shared types Xsa.Presentation.BaseColor.LineType and SymbolDrawType. Each getter first reads the
 * engine's current array into the cached m_lineTypes or m_symTypes, then converts it to the form
 * the caller asked for. Each line-type setter converts its input to the base type and caches it.
 * It then writes the array back in whichever form, Winforms or WPF, the engine's array already
 * has, so the caller's form need not match the engine's.
 */
namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// manage line and symbol draw type
    /// </summary>
    public partial class Draw
    {
        public void GetLineType(out Agilent.SA.Graph.DrawEngine.LineType[] drawEngineType)
        {
            // The cache is overwritten from the engine on every call, so line types set directly
            // on the engine are seen here too.
            m_lineTypes = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeArray(m_drawEngineType.LineTypes);
            drawEngineType = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeWinformArray(m_lineTypes);
        }

        public void GetLineType(out Agilent.SA.Graph.DrawEngine.Wpf.LineType[] drawEngineType)
        {
            m_lineTypes = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeArray(m_drawEngineType.LineTypes);
            drawEngineType = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeWpfArray(m_lineTypes);
        }

        public void GetLineType(out Xsa.Presentation.BaseColor.LineType[] drawEngineType)
        {
            m_lineTypes = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeArray(m_drawEngineType.LineTypes);
            // The caller gets the cached array itself, so changing its elements also changes
            // m_lineTypes until the next get or set.
            drawEngineType = m_lineTypes;
        }

        public void SetLineType(Agilent.SA.Graph.DrawEngine.LineType[] drawEngineType)
        {
            m_lineTypes = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeArray(drawEngineType);

            // The engine's existing array picks the output form: a Winforms array keeps getting
            // Winforms types, and any other value, null included, leads to the WPF branch.
            if (m_drawEngineType.LineTypes is Agilent.SA.Graph.DrawEngine.LineType[])
            {
                // A null result from the conversion gives the engine an empty array.
                Agilent.SA.Graph.DrawEngine.LineType[] drawType = new Agilent.SA.Graph.DrawEngine.LineType[m_lineTypes == null ? 0 : m_lineTypes.Length];
                if (m_lineTypes != null)
                    for (int i = 0; i < m_lineTypes.Length; i++)
                        drawType[i] = (Agilent.SA.Graph.DrawEngine.LineType)m_lineTypes[i];

                m_drawEngineType.LineTypes = drawType;
            }
            else
            {
                Agilent.SA.Graph.DrawEngine.Wpf.LineType[] drawType = new Agilent.SA.Graph.DrawEngine.Wpf.LineType[m_lineTypes == null ? 0 : m_lineTypes.Length];
                if (m_lineTypes != null)
                    for (int i = 0; i < m_lineTypes.Length; i++)
                        drawType[i] = (Agilent.SA.Graph.DrawEngine.Wpf.LineType)m_lineTypes[i];

                m_drawEngineType.LineTypes = drawType;
            }
        }

        public void SetLineType(Agilent.SA.Graph.DrawEngine.Wpf.LineType[] drawEngineType)
        {
            m_lineTypes = Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeArray(drawEngineType);

            // This is the same choice as in the Winforms overload, so passing WPF types to an
            // engine that holds Winforms types still stores Winforms types.
            if (m_drawEngineType.LineTypes is Agilent.SA.Graph.DrawEngine.LineType[])
            {
                Agilent.SA.Graph.DrawEngine.LineType[] drawType = new Agilent.SA.Graph.DrawEngine.LineType[m_lineTypes == null ? 0 : m_lineTypes.Length];
                if (m_lineTypes != null)
                    for (int i = 0; i < m_lineTypes.Length; i++)
                        drawType[i] = (Agilent.SA.Graph.DrawEngine.LineType)m_lineTypes[i];

                m_drawEngineType.LineTypes = drawType;
            }
            else
            {
                Agilent.SA.Graph.DrawEngine.Wpf.LineType[] drawType = new Agilent.SA.Graph.DrawEngine.Wpf.LineType[m_lineTypes == null ? 0 : m_lineTypes.Length];
                if (m_lineTypes != null)
                    for (int i = 0; i < m_lineTypes.Length; i++)
                        drawType[i] = (Agilent.SA.Graph.DrawEngine.Wpf.LineType)m_lineTypes[i];

                m_drawEngineType.LineTypes = drawType;
            }
        }

        public void SetLineType(Xsa.Presentation.BaseColor.LineType[] drawEngineType)
        {
            // The engine gets the array in its own form, as from the other overloads.
            SetLineType(Xsa.Presentation.BaseColor.LineType.ConvertToLineTypeWinformArray(drawEngineType));
        }

        public void GetSymTypes(out Agilent.SA.Graph.DrawEngine.SymbolDrawType[] drawEngineType)
        {
            // As with line types, m_symTypes is refreshed from the engine's SymTypes on each call
            // before it is converted to the form the caller asked for.
            m_symTypes = SymbolDrawType.ConvertToSymbolDrawTypeArray(m_drawEngineType.SymTypes);
            drawEngineType = SymbolDrawType.ConvertToSymbolDrawTypeWinformArray(m_symTypes);
        }

        public void GetSymTypes(out Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] drawEngineType)
        {
            m_symTypes = SymbolDrawType.ConvertToSymbolDrawTypeArray(m_drawEngineType.SymTypes);
            drawEngineType = SymbolDrawType.ConvertToSymbolDrawTypeWpfArray(m_symTypes);
        }
    }
}
