/*
 * Provides one abstract base that serves as the data scan interface of both the WinForms and the
 * WPF draw engine. Each explicit interface member only forwards to a public abstract member, so a
 * subclass implements the scan queries once and satisfies both interfaces. The class also holds a
 * reference to another instance of itself, which can be set and read back through any of the three
 * types.
 */
using System;

namespace Xsa.Presentation.DrawEngineBase
{
    public abstract class IDataScan : Agilent.SA.Graph.DrawEngine.IDataScan, Agilent.SA.Graph.DrawEngine.Wpf.IDataScan
    {
        /// <summary>
        /// Inside this namespace the bare name IDataScan means this abstract class, not either
        /// interface, so this field and the unqualified overloads accept only instances of this
        /// class.
        /// </summary>
        protected IDataScan m_dataScan;

        /// <summary>
        /// All three GetDataScan overloads return the same stored reference, typed as whichever
        /// view the caller's out variable declares.
        /// </summary>
        public void GetDataScan(out Agilent.SA.Graph.DrawEngine.IDataScan scan)
        {
            scan = m_dataScan;
        }

        public void GetDataScan(out Agilent.SA.Graph.DrawEngine.Wpf.IDataScan scan)
        {
            scan = m_dataScan;
        }

        public void GetDataScan(out IDataScan scan)
        {
            scan = m_dataScan;
        }

        public void SetDataScan(Agilent.SA.Graph.DrawEngine.IDataScan scan)
        {
            // The cast requires the argument to derive from this class. An object that only
            // implements the interface throws InvalidCastException, while null is stored as null.
            m_dataScan= (IDataScan)scan;
        }

        public void SetDataScan(Agilent.SA.Graph.DrawEngine.Wpf.IDataScan scan)
        {
            m_dataScan= (IDataScan)scan;
        }

        public void SetDataScan(IDataScan scan)
        {
            m_dataScan = scan;
        }
        /// <summary>
        /// Explicit implementations are reachable only through an interface-typed reference. They
        /// forward to the abstract members, which dispatch to the subclass.
        /// </summary>
        System.Array Agilent.SA.Graph.DrawEngine.IDataScan.DataAtScan(int iScan)
        {
            return DataAtScan(iScan);
        }
        /// <summary>
        /// Only a getter is implemented here, so a setter a subclass defines is not available to
        /// callers holding the interface.
        /// </summary>
        int Agilent.SA.Graph.DrawEngine.IDataScan.Scans
        {
            get
            {
                return Scans;
            }
        }
        int Agilent.SA.Graph.DrawEngine.IDataScan.ScanAtId(int iScanId)
        {
            return ScanAtId(iScanId);
        }
        int Agilent.SA.Graph.DrawEngine.IDataScan.Scan
        {
            get
            {
                return Scan;
            }
        }
        int Agilent.SA.Graph.DrawEngine.IDataScan.ScanId
        {
            get
            {
                return ScanId;
            }
        }
        double Agilent.SA.Graph.DrawEngine.IDataScan.TimeAtScan(int iScan)
        {
            return TimeAtScan(iScan);
        }
        int Agilent.SA.Graph.DrawEngine.IDataScan.ScanAtTime(double timeSec)
        {
            return ScanAtTime(timeSec);
            
        }
        int Agilent.SA.Graph.DrawEngine.IDataScan.ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear)
        {
            return ScanAtTimeNear(timeSec, scanFirst, scanLast, scanNear);
        }
        double Agilent.SA.Graph.DrawEngine.IDataScan.DurationScans(int iScan, int nScans)
        {
            return DurationScans(iScan, nScans);
        }
        /// <summary>
        /// The ref parameter is passed straight through, so any change the subclass makes to
        /// dDuration reaches the interface caller.
        /// </summary>
        int Agilent.SA.Graph.DrawEngine.IDataScan.ScanAtDuration(ref double dDuration, int iScan, int nMaxScans)
        {
            return ScanAtDuration(ref dDuration, iScan, nMaxScans);  
        }

        /// <summary>
        /// The WPF interface members repeat the same forwarding, so both engines get identical
        /// results from one implementation.
        /// </summary>
        System.Array Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.DataAtScan(int iScan)
        {
            return DataAtScan(iScan);
        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.Scans
        {
            get
            {
                return Scans;
            }
        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.ScanAtId(int iScanId)
        {
            return ScanAtId(iScanId);
        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.Scan
        {
            get
            {
                return Scan;
            }
        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.ScanId
        {
            get
            {
                return ScanId;
            }
        }
        double Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.TimeAtScan(int iScan)
        {
            return TimeAtScan(iScan);
        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.ScanAtTime(double timeSec)
        {
            return ScanAtTime(timeSec);

        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear)
        {
            return ScanAtTimeNear(timeSec, scanFirst, scanLast, scanNear);
        }
        double Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.DurationScans(int iScan, int nScans)
        {
            return DurationScans(iScan, nScans);
        }
        int Agilent.SA.Graph.DrawEngine.Wpf.IDataScan.ScanAtDuration(ref double dDuration, int iScan, int nMaxScans)
        {
            return ScanAtDuration(ref dDuration, iScan, nMaxScans);
        }
        public abstract System.Array DataAtScan(int iScan);

        /// <summary>
        /// Scan and Scans declare setters that neither interface implementation uses, while ScanId
        /// is read-only.
        /// </summary>
        public abstract int Scan { get; set; }
        
        public abstract int ScanId {get;}
        
        public abstract int Scans { get; set; }
        
        public abstract double DurationScans(int iScan, int nScans);
        
        public abstract int ScanAtDuration(ref double dDuration, int iScan, int nMaxScans);

        public abstract int ScanAtId(int iScanId);
        
        public abstract int ScanAtTime(double timeSec);
        
        public abstract int ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear);
        
        public abstract double TimeAtScan(int iScan);

    }
}
