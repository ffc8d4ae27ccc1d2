using System;

#if !BASIC_OBJECT

using DrawEngine = Agilent.SA.Graph.DrawEngine;

#endif

namespace Agilent.SA.Graph {
	public class DoubleRange {
		#region Variables
		private double m_begin;
		private double m_end;
		#endregion

		#region Constructor
		public DoubleRange(double begin, double end) {
			m_begin = begin;
			m_end = end;
		}
		#endregion

		#region Properties

        public double RangeBegin {
			get { return m_begin; }
			set { m_begin = value; }
		}
        public double RangeEnd {
			get { return m_end; }
			set { m_end = value; }
		}
		#endregion
	}

    public class IntRange
    {
		#region Variables
		System.Drawing.Point m_r;
		#endregion
		#region Constructor
        public IntRange( int begin, int end ) {
			m_r = new System.Drawing.Point( begin, end );
		}
        public IntRange( double begin, double end ) {
			m_r = new System.Drawing.Point( Convert.ToInt32( Math.Round(begin) ), Convert.ToInt32( Math.Round(end) ) );
		}
		#endregion
		#region Properties

        public int RangeBegin {
			get { return m_r.X; }
			set { m_r.X = value; }
		}
        public int RangeEnd {
			get { return m_r.Y; }
			set { m_r.Y = value; }
		}
		#endregion
	}
}
