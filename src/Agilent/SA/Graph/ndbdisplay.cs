/*
 * Holds a resizable set of paired markers and draws them with the selected one last, so it stays
 * on top. The left and right marker bitmaps are loaded from embedded resources into static fields
 * shared by all instances, and black copies are built from them once. Before drawing each marker,
 * Draw picks white or black bitmaps for it from its SymbolColor. Changing Count rebuilds every
 * marker.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.SA.Graph
{
	public class NdBDisplay
	{
		private object _initLock = new Object();
		public NdBDisplay(int numOfMarkers)
		{
			lock (_initLock)
			{
				Init(numOfMarkers);
			}
		}
		private void Init(int numOfMarkers)
		{
			// The static bitmaps are loaded only when missing, so later instances and resizes
			// reuse the first load.
			if (m_left == null || m_right == null)
			{
				System.Reflection.Assembly mainAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				if (m_left == null)
					m_left = new Bitmap(mainAssembly.GetManifestResourceStream(@"Xsa.Presentation.Graphs.bitmaps.Ndb Marker Left.png"));
				if (m_right == null)
					m_right = new Bitmap(mainAssembly.GetManifestResourceStream(@"Xsa.Presentation.Graphs.bitmaps.Ndb Marker Right.png"));
			}
			// A new array replaces the old one, so resizing through Count drops every existing
			// marker's position, visibility and labels.
			m_ndbMarkers = new PairMarker[numOfMarkers];

			InitBitmaps(m_left, m_right);
			for (int i = 0; i < numOfMarkers; i++)
			{
				m_ndbMarkers[i] = new PairMarker(m_left, m_right);
			}
		}

		public int Count
		{
			get
			{
				return m_ndbMarkers.Length;
			}
			set
			{
				// Negative values and the current count are ignored.
				if ((m_ndbMarkers.Length != value) && (value >= 0))
				{
					Init(value);
				}
			}
		}

		public PairMarker[] Items
		{
			get { return m_ndbMarkers; }
		}

		private PairMarker this[int index]
		{
			get
			{
				return m_ndbMarkers[index];
			}
		}

		/// <summary>
		/// Selected is 1-based; a value outside 1..Count leaves all markers drawn in the first loop
		/// and none drawn on top.
		/// </summary>
		public int Selected
		{ 
			get { return m_selected; } 
			set { m_selected = value; }
		}

		public virtual void Draw(CoordMap transform, Graphics g)
		{
			if (m_ndbMarkers != null)
			{
				// Markers are drawn from last to first, skipping the selected one, which is drawn
				// afterwards: with three markers and Selected 2 the order is indexes 2, 0, 1.
				for (int i = m_ndbMarkers.Length-1; i >= 0; i--)
				{
					if (i != m_selected - 1)
					{
						UpdateSymbolColor(m_ndbMarkers[i]);
						m_ndbMarkers[i].Draw(transform, g);
					}
				}
				if (m_selected >= 1 && m_selected <= m_ndbMarkers.Length)
				{
					UpdateSymbolColor(m_ndbMarkers[m_selected - 1]);
					m_ndbMarkers[m_selected - 1].Draw(transform, g);
				}
			}
		}

		#region Private Fields and Methods
		private static Bitmap m_left;
		private static Bitmap m_right;
		private static Bitmap m_leftBlack;
		private static Bitmap m_rightBlack;
		private static Bitmap m_leftWhite;
		private static Bitmap m_rightWhite;
		private PairMarker[] m_ndbMarkers;
		private int m_selected = 1;

		private Bitmap ReverseBitmapToBlack(Bitmap theSymbol)
		{
			int i = 0;
			while (i < theSymbol.Size.Width)
			{
				int j = 0;
				while (j < theSymbol.Size.Height)
				{
					// Only pure white pixels become black; all others become white and are then
					// made transparent, which leaves the symbol's white shape drawn in black.
					Color c1 = theSymbol.GetPixel(i, j);
					if (c1.R == 255 && c1.B == 255 && c1.G == 255)
						theSymbol.SetPixel(i, j, Color.Black);
					else
						theSymbol.SetPixel(i, j, Color.White);
					j++;
				}
				i++;
			}
			theSymbol.MakeTransparent(Color.White);
			return theSymbol;
		}

		private void InitBitmaps(Bitmap left, Bitmap right)
		{
			m_leftWhite = left;
			m_rightWhite = right;
			// Black copies are made from copies of the white bitmaps, so the conversion leaves the
			// shared white images unchanged, and they are built only once because the fields are
			// static.
			if (m_leftBlack == null)
			{
				m_leftBlack = new Bitmap((Image)m_leftWhite);
				m_leftBlack = ReverseBitmapToBlack(m_leftBlack);
			}
			if (m_rightBlack == null)
			{
				m_rightBlack = new Bitmap((Image)m_rightWhite);
				m_rightBlack = ReverseBitmapToBlack(m_rightBlack);
			}
		}
		private void UpdateSymbolColor(PairMarker pairMkr)
		{
			// Only white maps to the white bitmaps; any other color selects the black ones.
			if (pairMkr.SymbolColor == Color.White)
				pairMkr.UpdateBitmaps((Bitmap)m_leftWhite, (Bitmap)m_rightWhite);
			else
				pairMkr.UpdateBitmaps((Bitmap)m_leftBlack, (Bitmap)m_rightBlack);
		}

		#endregion
	}
}
