/*
 * Builds a numbered set of DynamicMarker objects, tracks which one is selected, and draws them in
 * theme colors. The first constructor loads four selected and four unselected symbol images from
 * embedded resources into static arrays, which every instance then shares. It also caches gray and
 * black recolored copies of the selected images. Draw paints the unselected markers first and the
 * selected one last, and before each marker it swaps the shared selected images for the cached set
 * that suits that marker's color. Changing Count reruns the same setup and rebuilds every marker.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Keysight.NativeMemory.Arrays;

namespace Agilent.SA.Graph
{
    // Hard-code symbol bitmap files so all graphs share the same 
    // instance of each but no duplicates of same bitmap.
    public class MarkerDisplay
    {
        private static readonly object _initLock = new object();
        /// <summary>
        /// One-based number of the selected marker; its index into m_markers is this value minus
        /// one.
        /// </summary>
        private int m_selectedMarker = 1;
        private DynamicMarker[] m_markers;
        /// <summary>
        /// When true, Draw paints every marker as unselected and paints no selected marker.
        /// </summary>
        private bool m_nonSelected = false;


        /// <summary>
        /// Set only in Init, always to a four-element array. UpdateSymbolColors replaces its
        /// elements with cached copies, and because the array is static every instance sees the
        /// change.
        /// </summary>
        public static Bitmap[] SelectedSymbol { get; private set; }      
        public static Bitmap[] UnSelectedSymbol { get; private set; }

        public MarkerDisplay(int numOfMarkers)
        {
            lock (_initLock)
            {
                Init(numOfMarkers);
            }            
        }

        /// <summary>
        /// Images are loaded only while the static arrays are still null, so later instances and
        /// Count changes reuse them, but the marker array is replaced on every call. A negative
        /// count makes the array allocation throw.
        /// </summary>
        private void Init(int numOfMarkers)
        {
            m_markers = new DynamicMarker[numOfMarkers];

            Assembly assembly = null;

            if (SelectedSymbol == null)
            {
                if (assembly == null)
                    assembly = Assembly.GetExecutingAssembly();

                // The images are in the order plain, fixed, polar, point, and UnSelectedSymbol
                // keeps the same order, so one index picks a matching pair.
                SelectedSymbol = new Bitmap[4] {
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.selected marker.png")),
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.fixed selected marker.png")),
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.polar selected marker.png")),
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.point selected marker.png"))
                };
                foreach (Bitmap b in SelectedSymbol)
                    b.MakeTransparent(Color.FromArgb(255, 0, 128));
            }

            if (UnSelectedSymbol == null)
            {
                if (assembly == null)
                    assembly = Assembly.GetExecutingAssembly();

                UnSelectedSymbol = new Bitmap[4] {
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.unselected marker.png")),
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.fixed unselected marker.png")),
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.polar unselected marker.png")),
                    new Bitmap(assembly.GetManifestResourceStream("Xsa.Presentation.Graphs.bitmaps.point unselected marker.png"))
                };
                foreach (Bitmap b in UnSelectedSymbol)
                    b.MakeTransparent(Color.FromArgb(255, 0, 128));
            }

            // On the first call this copies the images just loaded. On later calls the cache
            // length already matches, so it returns at once.
            InitBitmaps(SelectedSymbol);

            for (int i = 0; i < numOfMarkers; i++)
            {
                m_markers[i] = new DynamicMarker(SelectedSymbol, UnSelectedSymbol);
                // Number default starts at 1.
                m_markers[i].Number = (i + 1);
            }

            // set ref number for each marker
            for (int i = 0; i < numOfMarkers; i++)
            {
                // Each marker references the next one, and the last wraps to marker 1: with 12
                // markers, marker 1 refers to 2 and marker 12 to 1.
                m_markers[i].RefNumber = (i + 1) % numOfMarkers + 1;
            }
            // A selection beyond the new count goes back to marker 1.
            if (m_selectedMarker > numOfMarkers)
                m_selectedMarker = 1;
        }

        /// <summary>
        /// Static caches of each selected symbol: an unchanged copy, a light gray copy and a black
        /// copy. They are indexed like SelectedSymbol and built by InitBitmaps.
        /// </summary>
        private static Bitmap[] m_bmpSelectedNormal = null;
        private static Bitmap[] m_bmpSelectedGray = null;
        private static Bitmap[] m_bmpSelectedBlack = null;

        /// <summary>
        /// Recolors the given bitmap in place and returns that same object. Each pixel whose RGB is
        /// exactly (0, 255, 0) gets theColor, and alpha is not checked. Every pixel is visited
        /// through GetPixel, so a 20 by 20 image costs 400 reads.
        /// </summary>
        private Bitmap CreateBitmap(Bitmap theSymbol, Color theColor)
        {
            for (int x = 0; x < theSymbol.Size.Width; x++)
            {
                for (int y = 0; y < theSymbol.Size.Height; y++)
                {
                    Color c = theSymbol.GetPixel(x, y);
                    if (c.R == 0 && c.G == 255 && c.B == 0)
                    {
                        theSymbol.SetPixel(x, y, theColor);
                    }
                }
            }
            theSymbol.MakeTransparent(Color.FromArgb(255, 0, 128));
            return theSymbol;
        }

        private void InitBitmaps(Bitmap[] selectedSymbol)
        {
            // Because SelectedSymbol always has four entries, after the first build this check
            // returns early.
            if (m_bmpSelectedNormal != null && m_bmpSelectedNormal.Length == selectedSymbol.Length)
            {
                return;
            }
            int markersNum = selectedSymbol.Length;
            m_bmpSelectedNormal = new Bitmap[markersNum];
            m_bmpSelectedGray = new Bitmap[markersNum];
            m_bmpSelectedBlack = new Bitmap[markersNum];

            for (int i = 0; i < markersNum; i++)
            {
                // Each entry is a separate copy, so recoloring the gray and black sets leaves
                // SelectedSymbol and the normal set untouched.
                m_bmpSelectedNormal[i] = new Bitmap(selectedSymbol[i]);
                m_bmpSelectedGray[i] = new Bitmap(selectedSymbol[i]);
                m_bmpSelectedBlack[i] = new Bitmap(selectedSymbol[i]);
            }

            for (int i = 0; i < markersNum; i++)
            {
                m_bmpSelectedGray[i] = CreateBitmap(m_bmpSelectedGray[i], Color.FromArgb(221, 221, 221));
            }

            for (int i = 0; i < markersNum; i++)
            {
                m_bmpSelectedBlack[i] = CreateBitmap(m_bmpSelectedBlack[i], Color.Black);
            }
        }

        /// <summary>
        /// Picks a cached set from the color's RGB, ignoring alpha. All zero picks black, any other
        /// equal R, G and B picks gray, and anything else picks the normal set. For example, white
        /// and (128, 128, 128) both get the gray images, while (0, 255, 0) gets the normal ones.
        /// </summary>
        private void UpdateSymbolColors(Color symbolColor)
        {
            if (symbolColor.R == 0 && symbolColor.B == 0 && symbolColor.G == 0)
            {
                for (int i = 0; i < SelectedSymbol.Length; i++)
                {
                    if (SelectedSymbol[i] != m_bmpSelectedBlack[i])
                        SelectedSymbol[i] = m_bmpSelectedBlack[i];
                }
            }
            else if (symbolColor.R == symbolColor.B && symbolColor.R == symbolColor.G)
            {
                for (int i = 0; i < SelectedSymbol.Length; i++)
                {
                    if (SelectedSymbol[i] != m_bmpSelectedGray[i])
                        SelectedSymbol[i] = m_bmpSelectedGray[i];
                }
            }
            else
            {
                for (int i = 0; i < SelectedSymbol.Length; i++)
                {
                    if (SelectedSymbol[i] != m_bmpSelectedNormal[i])
                        SelectedSymbol[i] = m_bmpSelectedNormal[i];
                }
            }
        }
        
        /// <summary>
        /// One-based. Values outside 1..Count are ignored without error. A valid value also becomes
        /// that marker's Number, so selecting 3 sets the third marker's Number to 3.
        /// </summary>
        public int SelectedMarkerNum
        {
            get
            {
                return m_selectedMarker;
            }

            set
            {
                if (value <= m_markers.Length && value > 0)
                {
                    m_selectedMarker = value;
                    m_markers[m_selectedMarker - 1].Number = m_selectedMarker;
                }
            }
        }

        /// <summary>
        /// Walks from the last marker to the first, so lower-numbered unselected markers end up
        /// over higher ones. The selected marker is painted last so it sits on top. Colors,
        /// background and the annotation flag are reset on every marker each call.
        /// </summary>
        public virtual void Draw(CoordMap transform, Graphics g, bool annotOn, ColorThemes themes)
        {
            if (m_markers != null)
            {
                // First draw the not selected since selected will show up on top of not selected
                Color normalColor = themes.NormalAnnotColor;
                Color selectColor = themes.SelectColor;
                for (int i = m_markers.Length - 1; i >= 0; i--)
                {
                    // Draw not selected marker
                    if (i != m_selectedMarker - 1 || m_nonSelected)
                    {
                        m_markers[i].IsSelected = false;
                        m_markers[i].WingColor = normalColor;
                        m_markers[i].DotColor = normalColor;
                        m_markers[i].HatColor = normalColor;
                        m_markers[i].BackColor = themes.BackColor;
                        m_markers[i].AnnotationOn = annotOn;
                        UpdateSymbolColors(normalColor);
                        m_markers[i].Draw(transform, g);
                    }
                }

                // Only have Selected Marker in the case there are markers
                if (m_selectedMarker <= m_markers.Length && !m_nonSelected)
                {
                    m_markers[m_selectedMarker - 1].IsSelected = true;
                    m_markers[m_selectedMarker - 1].WingColor = selectColor;
                    m_markers[m_selectedMarker - 1].DotColor = Color.White;
                    m_markers[m_selectedMarker - 1].HatColor = normalColor;
                    m_markers[m_selectedMarker - 1].BackColor = themes.BackColor;
                    m_markers[m_selectedMarker - 1].AnnotationOn = annotOn;
                    UpdateSymbolColors(selectColor);
                    m_markers[m_selectedMarker - 1].Draw(transform, g);
                }
            }
        }

        /// <summary>
        /// Returns the live array. A Count change replaces the array, so a reference taken earlier
        /// still points to the old markers.
        /// </summary>
        public DynamicMarker[] Items
        {
            get { return m_markers; }
        }

        public DynamicMarker this[int index]
        {
            get { return m_markers[index]; }
        }

        public int Count
        {
            get { return m_markers.Length; }
            set
            {
                // A new count rebuilds every marker, resetting numbers, reference numbers and any
                // marker state, and a selection beyond the count. Negative values and the current
                // count are ignored.
                if (m_markers.Length != value && value >= 0)
                {
                    Init(value);
                }
            }
        }

        public bool NonSelected
        {
            get { return m_nonSelected; }
            set { m_nonSelected = value; }
        }
    }
}
