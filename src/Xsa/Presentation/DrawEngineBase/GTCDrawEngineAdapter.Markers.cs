/*
 * Forwards a set of Mkr, Mkrs, ReflectToObjects and SclXCoordinate settings to the wrapped
 * m_drawEngine: each getter reads, and each setter writes, the member of the same name there, so
 * this part of the adapter keeps no state of its own. Values pass through unchanged, with no range
 * checks, caching or change notification here. m_drawEngine must be assigned before any of these
 * members is used, or the access throws a NullReferenceException.
 */
using System;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
    {
        public MkrShapeType MkrShape
        {
            get
            {
                return m_drawEngine.MkrShape;
            }
            set
            {
                m_drawEngine.MkrShape = value;
            }
        }

        public bool MkrsIsAnnotVisible
        {
            get
            {
                return m_drawEngine.MkrsIsAnnotVisible;
            }
            set
            {
                m_drawEngine.MkrsIsAnnotVisible = value;
            }
        }

        public bool MkrsIsCustom
        {
            get
            {
                return m_drawEngine.MkrsIsCustom;
            }
            set
            {
                m_drawEngine.MkrsIsCustom = value;
            }
        }

        public bool MkrsIsKeyEnable
        {
            get
            {
                return m_drawEngine.MkrsIsKeyEnable;
            }
            set
            {
                m_drawEngine.MkrsIsKeyEnable = value;
            }
        }

        public bool MkrsIsMouseEnable
        {
            get
            {
                return m_drawEngine.MkrsIsMouseEnable;
            }
            set
            {
                m_drawEngine.MkrsIsMouseEnable = value;
            }
        }

        /// <summary>
        /// The float is forwarded as given, so zero, negative or NaN widths are not filtered here;
        /// any limits are up to m_drawEngine.
        /// </summary>
        public float MkrsLineWidth
        {
            get
            {
                return m_drawEngine.MkrsLineWidth;
            }
            set
            {
                m_drawEngine.MkrsLineWidth = value;
            }
        }

        public bool MkrVisible
        {
            get
            {
                return m_drawEngine.MkrVisible;
            }
            set
            {
                m_drawEngine.MkrVisible = value;
            }
        }

        /// <summary>
        /// The enum value is forwarded without checking that it is a defined member of
        /// ReflectToObjectsType.
        /// </summary>
        public ReflectToObjectsType ReflectToObjects
        {
            get
            {
                return m_drawEngine.ReflectToObjects;
            }
            set
            {
                m_drawEngine.ReflectToObjects = value;
            }
        }

        /// <summary>
        /// The XCoordType value is passed without conversion, so m_drawEngine receives exactly the
        /// value set.
        /// </summary>
        public XCoordType SclXCoordinate
        {
            get
            {
                return m_drawEngine.SclXCoordinate;
            }
            set
            {
                m_drawEngine.SclXCoordinate = value;
            }
        }
    }
}
