/*
 * Builds a GTCDrawEngineAdapter around an existing WinForms draw engine and sets a handful of its
 * properties in the constructor: the X annotation number type, the border style, the first data
 * entry's XFirst, and the X annotation colour, which it then reads back.
 */
using Xsa.Presentation.BaseColor;
using Xsa.Presentation.DrawEngineBase;

namespace Xsa.Presentation.DrawEngineBase
{
    public class TestAdapter
    {
        #region "Protected Property"
        protected GTCDrawEngineAdapter m_drawEngineAdapter;
        #endregion

        #region "Constructor"
        public TestAdapter(GTCDrawEngineWinform drawEngineWinform)
        {
            m_drawEngineAdapter = new GTCDrawEngineAdapter(drawEngineWinform, false);

            m_drawEngineAdapter.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NRML;

            m_drawEngineAdapter.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.OneColor;

            m_drawEngineAdapter.CData[0].XFirst = 1;

            m_drawEngineAdapter.AnnXColor = System.Drawing.Color.Salmon;
            System.Drawing.Color c = m_drawEngineAdapter.AnnXColor;
        }
        #endregion
    }
}
