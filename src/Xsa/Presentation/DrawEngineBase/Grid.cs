/*
 * Wraps a grid from one of two drawing engines, the DrawEngine Grid or its Wpf counterpart, behind
 * one type so callers can work with either. The engine grid is held in a dynamic field, and each
 * property forwards to it through member lookup bound at run time against whichever engine type is
 * stored. Implicit conversions in both directions let an engine grid be passed where this wrapper
 * is expected, and back again. The DataPerimeter setter is the one member that reshapes data: it
 * rebuilds a perimeter of the other engine's type when the caller hands over the wrong one.
 */
using System;
using System.Drawing;


namespace Xsa.Presentation.DrawEngineBase
{
    public class Grid
    {
        /// <summary>
        /// Typed dynamic so that both unrelated engine grid types fit in one field, with member
        /// access resolved at run time.
        /// </summary>
        protected dynamic m_drawEngineType;
                
        public Grid(dynamic drawEngineType)
        {
            // Because the argument is dynamic, the SetValue overload is chosen from its run-time
            // type; an object of neither grid type fails that binding at run time, not at compile
            // time.
            this.SetValue(drawEngineType);   
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.Grid GetWpfValue()
        {
            // The dynamic field is converted to the Wpf grid type at run time, so this fails if a
            // non-Wpf grid is stored.
            return m_drawEngineType;
            
        }

        /// <summary>
        /// Mirror of GetWpfValue; it fails at run time if a Wpf grid is stored.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Grid GetWinValue()
        {
            return m_drawEngineType;
        }

        
        public void SetValue(Agilent.SA.Graph.DrawEngine.Grid drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Grid drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        // implicit conversion overloads
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Grid(Grid drawEngineType)
        {
            // Succeeds only when the wrapper holds a Wpf grid, as GetWpfValue requires.
            return (drawEngineType.GetWpfValue());
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.Grid(Grid drawEngineType)
        {
            return (drawEngineType.GetWinValue());
        }

        public static implicit operator Grid(Agilent.SA.Graph.DrawEngine.Grid drawEngineType)
        {
            // Each conversion builds a new wrapper, so converting the same grid twice gives two
            // distinct wrapper objects.
            return new Grid(drawEngineType);
        }
        public static implicit operator Grid(Agilent.SA.Graph.DrawEngine.Wpf.Grid drawEngineType)
        {
            return new Grid(drawEngineType);
        }


        public BaseColor.Color BackColor
        {
            get
            {
                // The engine's value must convert to BaseColor.Color at run time, or the getter
                // throws.
                return m_drawEngineType.BackColor;
            }
            set
            {
                m_drawEngineType.BackColor = value;
            }
        }

        public BaseColor.Color BorderColor
        {
            get
            {
                return m_drawEngineType.BorderColor;
            }
            set
            {
                m_drawEngineType.BorderColor = value;
            }
        }

        public float BorderLineWidth
        {
            get
            {
                return m_drawEngineType.BorderLineWidth;
            }
            set
            {
                m_drawEngineType.BorderLineWidth = value;
            }
        }

        public Rectangle ClientRectangle
        {
            get
            {
                // No setter here, so the rectangle can only be read through the wrapper.
                return m_drawEngineType.ClientRectangle;
            }
        }

        public BaseColor.Color Color
        {
            get
            {
                return m_drawEngineType.Color;
            }
            set
            {
                m_drawEngineType.Color = value;
            }
        }

        public dynamic DataPerimeter
        {
            get
            {
                // Typed dynamic because each engine returns its own perimeter type.
                return m_drawEngineType.DataPerimeter;
            }
            set
            {
                // convert
                if (m_drawEngineType.DataPerimeter is Agilent.SA.Graph.DrawEngine.Perimeter
                    && value is Agilent.SA.Graph.DrawEngine.Wpf.Perimeter                    )
                {
                    // A non-Wpf grid was handed a Wpf perimeter, so its edges and unit are copied
                    // into a new DrawEngine.Perimeter of the grid's own type.
                    var valueConvert = (Agilent.SA.Graph.DrawEngine.Wpf.Perimeter)value;
                    Double bottom = valueConvert.Bottom;
                    Double left = valueConvert.Left;
                    Double right = valueConvert.Right;
                    Double top = valueConvert.Top;
                    Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit unit = valueConvert.Unit;
                    // The constructor takes left, right, bottom, top, not the order the edges were
                    // read in. The unit is cast by its numeric value, so matching members of the
                    // two PerimeterUnit enums must share numbers.
                    m_drawEngineType.DataPerimeter = new Agilent.SA.Graph.DrawEngine.Perimeter(left, right,
                        bottom, top, (Agilent.SA.Graph.DrawEngine.PerimeterUnit) unit);
                }

                else if (m_drawEngineType.DataPerimeter is Agilent.SA.Graph.DrawEngine.Wpf.Perimeter
                    && value is Agilent.SA.Graph.DrawEngine.Perimeter)
                {
                    // Reverse case: a Wpf grid given a non-Wpf perimeter gets a new Wpf.Perimeter
                    // built from the same four edges and unit.
                    var valueConvert = (Agilent.SA.Graph.DrawEngine.Perimeter)value;
                    Double bottom = valueConvert.Bottom;
                    Double left = valueConvert.Left;
                    Double right = valueConvert.Right;
                    Double top = valueConvert.Top;
                    Agilent.SA.Graph.DrawEngine.PerimeterUnit unit = valueConvert.Unit;
                    m_drawEngineType.DataPerimeter = new Agilent.SA.Graph.DrawEngine.Wpf.Perimeter(left, right, 
                        bottom, top, (Agilent.SA.Graph.DrawEngine.Wpf.PerimeterUnit) unit);
                }

                else
                {
                    // Matching engine types land here unchanged. So does a null current perimeter,
                    // because null fails both is tests.
                    m_drawEngineType.DataPerimeter = value;
                }
            }
        }
        
        public Rectangle GridRectangle
        {
            get
            {
                // Read-only like ClientRectangle, and returned as a System.Drawing.Rectangle for
                // either engine.
                return m_drawEngineType.GridRectangle;
            }
        }

        public float LineWidth
        {
            get
            {
                return m_drawEngineType.LineWidth;
            }
            set
            {
                m_drawEngineType.LineWidth = value;
            }
        }

        public bool Visible
        {
            get
            {
                return m_drawEngineType.Visible;
            }
            set
            {
                m_drawEngineType.Visible = value;
            }
        }

        public GridDrawType XLineType
        {
            get
            {
                // The engine's line type must convert to GridDrawType at run time.
                return m_drawEngineType.XLineType;
            }
            set
            {
                m_drawEngineType.XLineType = value;
            }
        }

        public double XMaxDecades
        {
            get
            {
                return m_drawEngineType.XMaxDecades;
            }
            set
            {
                m_drawEngineType.XMaxDecades = value;
            }
        }

        public short XTicks
        {
            get
            {
                return m_drawEngineType.XTicks;
            }
            set
            {
                // Tick counts pass straight through; no range check is made in the wrapper.
                m_drawEngineType.XTicks = value;
            }
        }

        public GridDrawType YLineType
        {
            get
            {
                return m_drawEngineType.YLineType;
            }
            set
            {
                m_drawEngineType.YLineType = value;
            }
        }

        public short YTicks
        {
            get
            {
                return m_drawEngineType.YTicks;
            }
            set
            {
                m_drawEngineType.YTicks = value;
            }
        }

        
    }

    

    
}
