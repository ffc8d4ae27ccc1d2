/*
 * Holds the shared settings for a line drawn across the plot: a numeric position, visibility, pen
 * colour, width and dash style, plus an optional text label. Subclasses supply Draw, which reads
 * these settings through the properties when painting.
 */
using Agilent.SA.Graph.DrawEngine;
using System.Drawing;

namespace Agilent.SA.Graph
{
	/// <summary> Class to draw lines relative to the graticule.
	/// 
	/// </summary>
	abstract public class DisplayLine
	{
		private double _value;
		private bool _visible;
		private Color _color;
		private float _width;
		private System.Drawing.Drawing2D.DashStyle _dStyle;
		protected TextDisplay _label;
        public abstract void Draw(CoordMap map, System.Drawing.Graphics g, bool AnnotOn = true, int intIndex=-1);
		
		/// <summary>
		/// New lines start hidden, pure green, one unit wide and solid.
		/// </summary>
		protected DisplayLine()
		{
			_color = Color.FromArgb(0, 255, 0);
			_visible = false;
			_width = 1;
			_dStyle = System.Drawing.Drawing2D.DashStyle.Solid;
		}
        /// <summary>
        /// The label is created on first read as an empty, hidden label, so this getter never
        /// returns null. Subclasses that read _label directly still see null until this getter has
        /// run once.
        /// </summary>
        public TextDisplay Label
        {
            get
            {
				if (_label == null)
				{
					_label = new TextDisplay("", "");
					_label.Visible = false;
				}
                return _label;
            }
        }
        public virtual Color LineColor
		{
			get
			{
				return _color;
			}
			set
			{
				_color = value;
			}
		}
        public float LineWidth
        {
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}
        public double Value {
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }
        public System.Drawing.Drawing2D.DashStyle LineStyle
		{
			get
			{
				return _dStyle;
			}
			set
			{
				_dStyle = value;
			}
		}
        protected static Font LabelFont()
        {
            return PenBrushFontFactory.GetFont("Arial", 8);
        }
	}
}
