using System;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;

#region Description

/// ========================================================================= 
/// <summary>
/// Provides an Adapter to the DrawEngine objects.
/// 
/// All the draw engine WinForm or Wpf interfaces get joined to 
/// this one to allow the rest of platform to not have to consider
/// which of the two will be used.
/// </summary>
/// <remarks>
/// <para>
/// DrawEngine has two different assemblies that contain mirror interfaces
/// such as IMarkers, IScale,  and ICData. Code that uses the interface does not
/// know or care which interface is being used. By centralizing it here I can add the
/// code that uses DrawEngine and propagate the change to both Interfaces in one place.
/// If these where implemented in two different code bases a few extra lines of code
/// can become two lines of code in many files.
/// </para>
/// <para>
/// The implementation of the All Interfaces simply calls the interface it contains and 
/// returns the object if an object is needed.
/// </para>
/// <para>
/// Keep in mind if you duplicate the code in three locations like some company apps. Adding a
/// fourth interface will take forever.
/// </para>
/// </remarks>
/// ========================================================================= 

#endregion //Description


namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// For User Control
    /// </summary>
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
    {
        #region IGTCDrawEngine Members

        #region BorderStyle
        /// <summary>
        /// Every other member forwards straight to m_drawEngine, so a value read back is whatever
        /// the engine holds; the adapter stores nothing of its own here.
        /// </summary>
        public BorderType BorderStyle
        {
            get { return m_drawEngine.BorderStyle; }
            set { m_drawEngine.BorderStyle = value; }
        }
        #endregion

        #region CData
        public Data CData
        {
            get {
                return m_drawEngine.CData;
            }
        }
        #endregion

        #region CDraw
        public Draw CDraw
        {
            get {
                return m_drawEngine.CDraw;
            }
        }
        #endregion

        #region CGrid
        public Grid CGrid
        {
            get {
                return m_drawEngine.CGrid;
            }
        }
        #endregion

        #region CMap
        public Map CMap
        {
            get {
                return m_drawEngine.CMap;
            }
        }
        #endregion

        #region CMarkers
        public Markers CMarkers
        {
            get {
                return m_drawEngine.CMarkers;
            }
        }
        #endregion

        #region CScale
        public Scale CScale
        {
            get {
                return m_drawEngine.CScale;
            }
        }
        #endregion

        #region DataAsStrings
        public String[] DataAsStrings {
            get { return m_drawEngine.DataAsStrings; }
            set { m_drawEngine.DataAsStrings = value; }
        }
        #endregion

        #region DataCount
        /// <summary>
        /// The adapter adds no range or consistency check against DataAsStrings; any limits are the
        /// engine's.
        /// </summary>
        public int DataCount {
            get { return m_drawEngine.DataCount; }
            set { m_drawEngine.DataCount = value; }
        }
        #endregion

        #region DataScan
        /// <summary>
        /// Unlike the other members, this one branches on which engine variant is present instead
        /// of going through m_drawEngine, and the adapter keeps its own m_dataScan object.
        /// </summary>
        public IDataScan DataScan
        {
            get 
            { 
                // The WinForms engine wins whenever it is set; otherwise m_drawEngineWpf is
                // dereferenced with no null check, so one of the two must be set.
                if (m_drawEngineWinform != null)
                {
                    // With no scan assigned yet, the getter returns null and leaves the engine's
                    // scan alone.
                    if (m_dataScan != null)
                    {
                        // Each read reloads the cached object from the engine's current scan
                        // before handing it out, so callers see the engine's state rather than a
                        // stale copy.
                        m_dataScan.SetDataScan(m_drawEngineWinform.DataScan);
                    }
                }
                else
                {
                    if (m_dataScan != null)
                    {
                        m_dataScan.SetDataScan(m_drawEngineWpf.DataScan);
                    }
                }

                return m_dataScan;
            }
            set
            {
                // The cache is stored before the engine is touched, so a later get refreshes this
                // same object. Assigning null also clears the engine's scan.
                m_dataScan = value;

                if (m_drawEngineWinform != null)
                {
                    m_drawEngineWinform.DataScan = m_dataScan;
                }
                else
                {
                    m_drawEngineWpf.DataScan = m_dataScan;
                }
            }
        }
        #endregion

        #region DataXUnit
        public String DataXUnit {
            get { return m_drawEngine.DataXUnit; }
            set { m_drawEngine.DataXUnit = value; }
        }
        #endregion

        #region DataYUnit
        public String DataYUnit {
            get { return m_drawEngine.DataYUnit; }
            set { m_drawEngine.DataYUnit = value; }
        }
        #endregion
     
        public int DebugMask
        {
            get { return m_drawEngine.DebugMask; }
            set { m_drawEngine.DebugMask = value; }
        }

        #endregion
    }
}
