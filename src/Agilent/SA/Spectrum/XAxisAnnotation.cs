/*
 * Holds the text displays for the x-axis annotation. Two frequency fields are named Center and
 * Span or Start and Stop; the others show resolution bandwidth, video bandwidth, sweep time,
 * frequency offset and a formatted point count. UseCenterFreq picks entry 0 or entry 1 of X1Title
 * and X2Title to name the two frequency fields. Replacing those arrays therefore changes the names
 * only at the next UseCenterFreq assignment.
 */
using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum
{
    /// <summary>
    /// x轴标注
    /// </summary>
    public class XAxisAnnotation
    {
        private FreqDisplay m_x1;
        private FreqDisplay m_x2;
        private FreqDisplay m_rbw;
        private FreqDisplay m_vbw;
        private TextDisplay m_sweepTime;

        private int m_numPoints;
        private bool m_useCf;

        private string[] m_x1Title;
        private string[] m_x2Title;
        private string m_numPtsString;

        //频偏处理
        private TextDisplay m_freqOffset;

        public XAxisAnnotation()
        {
            // Index 0 is the centre/span name and index 1 the start/stop name, so any replacement
            // array needs at least two entries.
            m_x1Title = new string[2];
            m_x1Title[0] = "Center";
            m_x1Title[1] = "Start";

            m_x2Title = new string[2];
            m_x2Title[0] = "Span";
            m_x2Title[1] = "Stop";

            // The fields start with the Center/Span names, while m_useCf starts false until
            // UseCenterFreq is assigned.
            m_x1 = new FreqDisplay(m_x1Title[0]);
            m_x2 = new FreqDisplay(m_x2Title[0]);
            m_rbw = new FreqDisplay("Res BW");
            m_vbw = new FreqDisplay("VBW");
            // A time display is used for the sweep time, while the other fields are frequency
            // displays.
            m_sweepTime = new TimeDisplay("Sweep");

            //频偏处理
            m_freqOffset = new FreqDisplay("Freq Offset");
        }

        /// <summary>
        /// 用于自动更换X1名称
        /// </summary>
        public string[] X1Title
        {
            get { return m_x1Title; }
            set { m_x1Title = value; }
        }

        /// <summary>
        /// 用于自动更换X2名称
        /// </summary>
        public string[] X2Title
        {
            get { return m_x2Title; }
            set { m_x2Title = value; }
        }

        public TextDisplay FreqOffset
        {
            get { return m_freqOffset; }
            set { m_freqOffset = value; }
        }

        public TextDisplay X1
        {
            get { return m_x1; }
        }

        public TextDisplay X2
        {
            get { return m_x2; }
        }

        public TextDisplay Rbw
        {
            get { return m_rbw; }
        }

        public TextDisplay Vbw
        {
            get { return m_vbw; }
        }

        public TextDisplay SweepTime
        {
            get { return m_sweepTime; }
        }

        public bool UseCenterFreq
        {
            get { return m_useCf; }
            set
            {
                m_useCf = value;
                // For example, true gives Center and Span, and false gives Start and Stop.
                m_x1.Name = (m_useCf) ?  m_x1Title[0] : m_x1Title[1] ;
                m_x2.Name = (m_useCf) ? m_x2Title[0] : m_x2Title[1];
            }
        }

        public string FormatPts
        {
            get { return m_numPtsString; }
        }

        public int NumPoints
        {
            get { return m_numPoints; }
            set
            {
                m_numPoints = value;
                // For example, 1001 becomes "(1001 pts)". FormatPts stays null until NumPoints is
                // first set.
                m_numPtsString = "(" + m_numPoints.ToString() + " pts)";
            }
        }
    }
}
