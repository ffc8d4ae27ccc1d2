/*
 * Passes symbol-drawing and grid-color settings straight through to the wrapped m_drawEngine, so
 * the adapter keeps no copy of them. Each getter reads the inner engine's current value and each
 * setter writes to it at once.
 */
using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, System.IDisposable
    {
        public ShapeDrawType DrawShapeType
        {
            get => m_drawEngine.DrawShapeType;
            set => m_drawEngine.DrawShapeType = value;
        }

        public Color DrawSymColor
        {
            get => m_drawEngine.DrawSymColor;
            set => m_drawEngine.DrawSymColor = value;
        }

        public StateType DrawSymPilotShape
        {
            get => m_drawEngine.DrawSymPilotShape;
            set => m_drawEngine.DrawSymPilotShape = value;
        }

        /// <summary>
        /// Sizes are forwarded unchanged, with no range or sign check here, so any validation is up
        /// to the inner engine.
        /// </summary>
        public float DrawSymPilotSize
        {
            get => m_drawEngine.DrawSymPilotSize;
            set => m_drawEngine.DrawSymPilotSize = value;
        }

        public StateType DrawSymStateShape
        {
            get => m_drawEngine.DrawSymStateShape;
            set => m_drawEngine.DrawSymStateShape = value;
        }

        public float DrawSymStateSize
        {
            get => m_drawEngine.DrawSymStateSize;
            set => m_drawEngine.DrawSymStateSize = value;
        }

        public SymbolDrawType DrawSymType
        {
            get => m_drawEngine.DrawSymType;
            set => m_drawEngine.DrawSymType = value;
        }

        /// <summary>
        /// The grid colors use the same pass-through as the symbol settings, so changing them here
        /// changes the inner engine's state directly.
        /// </summary>
        public Color GridBackColor
        {
            get => m_drawEngine.GridBackColor;
            set => m_drawEngine.GridBackColor = value;
        }

        public Color GridBorderColor
        {
            get => m_drawEngine.GridBorderColor;
            set => m_drawEngine.GridBorderColor = value;
        }
    }
}
