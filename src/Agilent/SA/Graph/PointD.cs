using System.Drawing.Drawing2D;
using System.Windows.Forms;

#if !BASIC_OBJECT

using DrawEngine = Agilent.SA.Graph.DrawEngine;

#endif
namespace Agilent.SA.Graph {
	/// <summary>
	/// Represents an x-y pair of doubles
	/// </summary>

	public class PointD {
        private double m_myX;
        private double m_myY;

        public PointD(double x, double y) {
			m_myX = x;
			m_myY = y;
		}
        public double X {
			get { return m_myX; }
			set { m_myX = value; }
		}
        public double Y {
			get { return m_myY; }
			set { m_myY = value; }
		}
	}
}
