/*
 * Exposes the X and Y axis annotation settings (color, number format, title, visibility) and one
 * shared color flag as properties that hand every read and write straight to the wrapped
 * m_drawEngine. Nothing is cached or checked here, so a get returns whatever the inner engine
 * holds at that moment, and a set changes that same engine.
 */
namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, System.IDisposable
    {
        public Xsa.Presentation.BaseColor.Color AnnXColor
        {
            get
            {
                return m_drawEngine.AnnXColor;
            }
            set
            {
                m_drawEngine.AnnXColor = value;
            }
        }

        public NumberType AnnXNumberType
        {
            get
            {
                return m_drawEngine.AnnXNumberType;
            }
            set
            {
                m_drawEngine.AnnXNumberType = value;
            }
        }

        /// <summary>
        /// The title string, including null or empty, is passed on unchanged; any trimming or
        /// defaulting would have to happen in the inner engine.
        /// </summary>
        public string AnnXTitle
        {
            get
            {
                return m_drawEngine.AnnXTitle;
            }
            set
            {
                m_drawEngine.AnnXTitle = value;
            }
        }

        public bool AnnXVisible
        {
            get
            {
                return m_drawEngine.AnnXVisible;
            }
            set
            {
                m_drawEngine.AnnXVisible = value;
            }
        }

        /// <summary>
        /// This is the one setting not split per axis: a single value governs both X and Y.
        /// </summary>
        public bool AnnXYIsForeColor
        {
            get
            {
                return m_drawEngine.AnnXYIsForeColor;
            }
            set
            {
                m_drawEngine.AnnXYIsForeColor = value;
            }
        }

        /// <summary>
        /// The Y members mirror the X members one for one, so a change to one axis's forwarding
        /// usually needs the matching change here.
        /// </summary>
        public Xsa.Presentation.BaseColor.Color AnnYColor
        {
            get
            {
                return m_drawEngine.AnnYColor;
            }
            set
            {
                m_drawEngine.AnnYColor = value;
            }
        }

        public NumberType AnnYNumberType
        {
            get
            {
                return m_drawEngine.AnnYNumberType;
            }
            set
            {
                m_drawEngine.AnnYNumberType = value;
            }
        }

        public string AnnYTitle
        {
            get
            {
                return m_drawEngine.AnnYTitle;
            }
            set
            {
                m_drawEngine.AnnYTitle = value;
            }
        }

        public bool AnnYVisible
        {
            get
            {
                return m_drawEngine.AnnYVisible;
            }
            set
            {
                m_drawEngine.AnnYVisible = value;
            }
        }
    }
}
