/*
 * Value-type x-y pair of doubles; X and Y read the public fields m_x and m_y.
 */
namespace Agilent.SA.Graph {
	public struct PointDStr {
		public double m_x;
		public double m_y;
		public PointDStr(double x, double y) {
			m_x = x;
			m_y = y;
		}
		public double X {
			get { return m_x; }
		}
		public double Y {
			get { return m_y; }
		}
	}
}
