/*
 * Converts margin colours and graph draw types between this class's own types and the WinForms and
 * WPF forms used by the draw engine held in m_drawEngineType. The getters read the engine's
 * current values on every call and convert them, keeping the colours in m_mgnColors and the graph
 * types in m_graphTypes. The setters turn their input into the local GraphDrawType array and store
 * it in m_graphTypes. They then give the engine an array of whichever element type it uses, chosen
 * by whether m_drawEngineType is the WinForms Draw.
 */
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class Draw
    {
        public void GetMgnColors(out System.Windows.Media.Color[] outputColor)
        {
            // The converter is built on the first call and reused afterwards, with SetColors
            // reloading it so that each call returns the engine's current MgnColor rather than the
            // values from the first call.
            if (m_mgnColors == null)
            {
                m_mgnColors = new ColorArrayConverter(m_drawEngineType.MgnColor);
            }
            else
            {
                m_mgnColors.SetColors(m_drawEngineType.MgnColor);
            }
            // The array comes from ColorArrayConverter's explicit conversion to the WPF colour
            // array; the overload below uses its conversion to the other Color type.
            outputColor = (System.Windows.Media.Color[])m_mgnColors;
        }

        public void GetMgnColors(out Color[] outputColor)
        {
            if (m_mgnColors == null)
            {
                m_mgnColors = new ColorArrayConverter(m_drawEngineType.MgnColor);
            }
            else
            {
                m_mgnColors.SetColors(m_drawEngineType.MgnColor);
            }
            outputColor = (Color[])m_mgnColors;
        }

        public void GetGraphType(out Agilent.SA.Graph.DrawEngine.GraphDrawType[] drawEngineType)
        {
            // Every GetGraphType overload overwrites m_graphTypes with the engine's current types,
            // so reading also refreshes the stored copy.
            m_graphTypes = GraphDrawType.ConvertToGraphDrawTypeArray(m_drawEngineType.GraphType);
            drawEngineType = GraphDrawType.ConvertToGraphDrawTypeWinformArray(m_graphTypes);
        }

        public void GetGraphType(out Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] drawEngineType)
        {
            m_graphTypes = GraphDrawType.ConvertToGraphDrawTypeArray(m_drawEngineType.GraphType);
            drawEngineType = GraphDrawType.ConvertToGraphDrawTypeWpfArray(m_graphTypes);
        }

        public void GetGraphType(out GraphDrawType[] drawEngineType)
        {
            m_graphTypes = GraphDrawType.ConvertToGraphDrawTypeArray(m_drawEngineType.GraphType);
            drawEngineType = m_graphTypes;
        }

        public void SetGraphType(Agilent.SA.Graph.DrawEngine.GraphDrawType[] drawEngineType)
        {
            m_graphTypes = GraphDrawType.ConvertToGraphDrawTypeArray(drawEngineType);

            // Any engine that is not the WinForms Draw gets the WPF array, so an engine of a third
            // kind would still be given WPF types.
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Draw)
            {
                // A null m_graphTypes gives a zero-length array, so the engine gets an empty array
                // rather than null; for example, three stored types give a three-element array
                // filled by the loop.
                Agilent.SA.Graph.DrawEngine.GraphDrawType[] drawTypes = new Agilent.SA.Graph.DrawEngine.GraphDrawType[m_graphTypes == null ? 0 : m_graphTypes.Length];
                if (m_graphTypes != null)
                {
                    for (int i = 0; i < m_graphTypes.Length; i++)
                    {
                        // Each element goes through GraphDrawType's explicit conversion to the
                        // WinForms type, in the same order as m_graphTypes.
                        drawTypes[i] = (Agilent.SA.Graph.DrawEngine.GraphDrawType)m_graphTypes[i];
                    }
                }
                m_drawEngineType.GraphType = drawTypes;
            }
            else
            {
                Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] drawTypes = new Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[m_graphTypes == null ? 0 : m_graphTypes.Length];
                if (m_graphTypes != null)
                {
                    for (int i = 0; i < m_graphTypes.Length; i++)
                    {
                        drawTypes[i] = (Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType)m_graphTypes[i];
                    }
                }
                m_drawEngineType.GraphType = drawTypes;
            }
        }

        public void SetGraphType(Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] drawEngineType)
        {
            // Apart from the input type, this matches the overload above: the stored types are
            // rebuilt, and then the engine's kind picks the element type of the array it receives.
            m_graphTypes = GraphDrawType.ConvertToGraphDrawTypeArray(drawEngineType);

            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Draw)
            {
                Agilent.SA.Graph.DrawEngine.GraphDrawType[] drawTypes = new Agilent.SA.Graph.DrawEngine.GraphDrawType[m_graphTypes == null ? 0 : m_graphTypes.Length];
                if (m_graphTypes != null)
                {
                    for (int i = 0; i < m_graphTypes.Length; i++)
                    {
                        drawTypes[i] = (Agilent.SA.Graph.DrawEngine.GraphDrawType)m_graphTypes[i];
                    }
                }
                m_drawEngineType.GraphType = drawTypes;
            }
            else
            {
                Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[] drawTypes = new Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType[m_graphTypes == null ? 0 : m_graphTypes.Length];
                if (m_graphTypes != null)
                {
                    for (int i = 0; i < m_graphTypes.Length; i++)
                    {
                        drawTypes[i] = (Agilent.SA.Graph.DrawEngine.Wpf.GraphDrawType)m_graphTypes[i];
                    }
                }
                m_drawEngineType.GraphType = drawTypes;
            }
        }

        public void SetGraphType(GraphDrawType[] drawEngineType)
        {
            // The engine gets the array in its own form, as from the other overloads.
            SetGraphType(GraphDrawType.ConvertToGraphDrawTypeWinformArray(drawEngineType));
        }
    }
}
