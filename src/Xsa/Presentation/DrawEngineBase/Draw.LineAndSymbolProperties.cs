/*
 * Exposes the draw engine's line and symbol settings as typed properties. Each property except
 * MgnColor forwards its get and set to the matching member of m_drawEngineType and casts the value
 * to the declared type on read. The engine object therefore holds the state, and Draw keeps no
 * copy of it. MgnColor is the exception: it is built by GetMgnColors.
 */
using System.Windows.Forms;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class Draw
    {
        public float[] LineWidth
        {
            get { return (float[])m_drawEngineType.LineWidth; }
            set { m_drawEngineType.LineWidth = value; }
        }

        /// <summary>
        /// Read-only; the array comes from GetMgnColors on every read, so callers cannot assign
        /// margin colors through this property.
        /// </summary>
        public Xsa.Presentation.BaseColor.Color[] MgnColor
        {
            get
            {
                // GetMgnColors assigns this local through its out parameter before the getter
                // returns it.
                Xsa.Presentation.BaseColor.Color[] color;
                GetMgnColors(out color);
                return color;
            }
            
        }

        public int[] Order
        {
            get { return (int[])m_drawEngineType.Order; }
            set { m_drawEngineType.Order = value; }
        }

        public int ShapeSize
        {
            get { return (int)m_drawEngineType.ShapeSize; }
            set { m_drawEngineType.ShapeSize = value; }
        }
        public Xsa.Presentation.BaseColor.Color SymColor
        {
            get { return (Xsa.Presentation.BaseColor.Color)m_drawEngineType.SymColor; }
            set { m_drawEngineType.SymColor = value; }
        }

        /// <summary>
        /// Pilot and state symbols each have their own shape and size pair, stored as separate
        /// engine members, so setting one pair leaves the other as it was.
        /// </summary>
        public StateType SymPilotShape
        {
            get { return (StateType)m_drawEngineType.SymPilotShape; }
            set { m_drawEngineType.SymPilotShape = value; }
        }
        public float SymPilotSize
        {
            get { return (float)m_drawEngineType.SymPilotSize; }
            set { m_drawEngineType.SymPilotSize = value; }
        }

        public StateType SymStateShape
        {
            get { return (StateType)m_drawEngineType.SymStateShape; }
            set { m_drawEngineType.SymStateShape = value; }
        }
        public float SymStateSize
        {
            get { return (float)m_drawEngineType.SymStateSize; }
            set { m_drawEngineType.SymStateSize = value; }
        }

        public SymbolDrawType SymType
        {
            get { return (SymbolDrawType)m_drawEngineType.SymType; }
            set { m_drawEngineType.SymType = value; }
        }

        /// <summary>
        /// Visible is read from and written to the engine object like the other settings.
        /// </summary>
        public bool Visible
        {
            get { return (bool)m_drawEngineType.Visible; }
            set { m_drawEngineType.Visible = value; }
        }

    }
}
