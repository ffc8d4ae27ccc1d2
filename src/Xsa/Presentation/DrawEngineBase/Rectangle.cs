namespace Xsa.Presentation.DrawEngineBase
{
	using System;
	using System.Drawing;
	using System.Windows;

    /// <summary>
    /// Holds either a System.Drawing.Rectangle (int sides) or a System.Windows.Rect (double sides)
    /// and keeps whichever it was given. Members are reached through dynamic, so each access binds
    /// at run time to the held type.
    /// </summary>
    public class Rectangle
    {
        protected dynamic m_drawEngineType;

        #region Constructors

        /// <summary>
        /// The SetValue overload is chosen at run time from the argument's type. A value of any
        /// other type finds no overload and throws at run time.
        /// </summary>
        public Rectangle(dynamic drawEngineType)
        {
            SetValue(drawEngineType);
        }

        #endregion

        #region Class Methods

        public System.Windows.Rect GetWinValue()
        {
            // A held Rect is returned unchanged. A Rectangle converts exactly, since every int
            // fits in a double.
            return m_drawEngineType is System.Drawing.Rectangle ? ConvertToWin(m_drawEngineType) : m_drawEngineType;
        }

        public System.Drawing.Rectangle GetDrawValue()
        {
            return m_drawEngineType is System.Windows.Rect ? ConvertToDraw(m_drawEngineType) : m_drawEngineType;
        }

        public void SetValue(System.Drawing.Rectangle drawEngineType)
        {
             m_drawEngineType = drawEngineType;
        }

        public void SetValue(System.Windows.Rect drawEngineType)
        {
             m_drawEngineType = drawEngineType;
        }


        #endregion

        #region Operators

        public static implicit operator System.Windows.Rect(Xsa.Presentation.DrawEngineBase.Rectangle drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }
        public static implicit operator System.Drawing.Rectangle(Xsa.Presentation.DrawEngineBase.Rectangle drawEngineType)
        {
            return drawEngineType.GetDrawValue();
        }

        public static implicit operator Xsa.Presentation.DrawEngineBase.Rectangle(System.Drawing.Rectangle drawEngineType)
        {
            // Assigning the struct boxes a copy, so later changes to the source struct do not
            // reach the wrapper.
            return new Xsa.Presentation.DrawEngineBase.Rectangle(drawEngineType);
        }

        public static implicit operator Xsa.Presentation.DrawEngineBase.Rectangle(System.Windows.Rect drawEngineType)
        {
            return new Xsa.Presentation.DrawEngineBase.Rectangle(drawEngineType);
        }


        #endregion

        #region Conversions

        public static System.Drawing.Rectangle ConvertToDraw(System.Windows.Rect winRec)
        {
            // Math.Round rounds halves to even, so X 2.5 gives 2 and 3.5 gives 4. An infinite or
            // too large side, as in Rect.Empty, makes Convert.ToInt32 throw OverflowException.
            return new System.Drawing.Rectangle(Convert.ToInt32(Math.Round(winRec.X)), Convert.ToInt32(Math.Round(winRec.Y)), Convert.ToInt32(Math.Round(winRec.Width)), Convert.ToInt32(Math.Round(winRec.Height)));
        }

        public static System.Windows.Rect ConvertToWin(System.Drawing.Rectangle drawRect)
        {
            return new System.Windows.Rect(drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);
        }


        #endregion

        #region Get/Set Methods

        public void GetBottom(out double bottom)
        {
            bottom = m_drawEngineType.Bottom is double ? m_drawEngineType.Bottom : System.Convert.ToDouble(m_drawEngineType.Bottom);
        }

        public void GetBottom(out int bottom)
        {
            // A Rect side is rounded the same way, so Bottom 10.5 gives 10. A Rectangle's int is
            // returned as is.
            bottom = m_drawEngineType.Bottom is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Bottom)) : m_drawEngineType.Bottom;
        }

        public void GetHeight(out double height)
        {
            height = m_drawEngineType.Height is double ? m_drawEngineType.Height : System.Convert.ToDouble(m_drawEngineType.Height);
        }

        public void GetHeight(out int height)
        {
            height = m_drawEngineType.Height is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Height)) : m_drawEngineType.Height;
        }

        public void SetHeight(double height)
        {
            // A Rectangle takes only ints, so the value is rounded first: 7.5 gives 8. A Rect
            // keeps the value as given and throws ArgumentException if it is negative.
            m_drawEngineType.Height = m_drawEngineType.Height is int ? (dynamic)System.Convert.ToInt32(Math.Round(height)) : height;
        }

        public void SetHeight(int height)
        {
            m_drawEngineType.Height = height;
        }

        public void GetLeft(out double left)
        {
            left = m_drawEngineType.Left is double ? m_drawEngineType.Left : System.Convert.ToDouble(m_drawEngineType.Left);
        }

        public void GetLeft(out int left)
        {
            left = m_drawEngineType.Left is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Left)) : m_drawEngineType.Left;
        }

        public void GetRight(out double right)
        {
            right = m_drawEngineType.Right is double ? m_drawEngineType.Right : System.Convert.ToDouble(m_drawEngineType.Right);
        }

        public void GetRight(out int right)
        {
            right = m_drawEngineType.Right is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Right)) : m_drawEngineType.Right;
        }

        public void GetTop(out double top)
        {
            top = m_drawEngineType.Top is double ? m_drawEngineType.Top : System.Convert.ToDouble(m_drawEngineType.Top);
        }

        public void GetTop(out int top)
        {
            top = m_drawEngineType.Top is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Top)) : m_drawEngineType.Top;
        }

        public void GetWidth(out double width)
        {
            width = m_drawEngineType.Width is double ? m_drawEngineType.Width : System.Convert.ToDouble(m_drawEngineType.Width);
        }

        public void GetWidth(out int width)
        {
            width = m_drawEngineType.Width is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Width)) : m_drawEngineType.Width;
        }

        public void SetWidth(double width)
        {
            m_drawEngineType.Width = m_drawEngineType.Width is int ? (dynamic)System.Convert.ToInt32(Math.Round(width)) : width;
        }

        public void SetWidth(int width)
        {
            m_drawEngineType.Width = width;
        }

        public void GetX(out double x)
        {
            x = m_drawEngineType.X is double ? m_drawEngineType.X : System.Convert.ToDouble(m_drawEngineType.X);
        }

        public void GetX(out int x)
        {
            x = m_drawEngineType.X is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.X)) : m_drawEngineType.X;
        }

        public void SetX(double x)
        {
            m_drawEngineType.X = m_drawEngineType.X is int ? (dynamic)System.Convert.ToInt32(Math.Round(x)) : x;
        }

        public void SetX(int x)
        {
            m_drawEngineType.X = x;
        }

        public void GetY(out double y)
        {
            y = m_drawEngineType.Y is double ? m_drawEngineType.Y : System.Convert.ToDouble(m_drawEngineType.Y);
        }

        public void GetY(out int y)
        {
            y = m_drawEngineType.Y is double ? System.Convert.ToInt32(Math.Round(m_drawEngineType.Y)) : m_drawEngineType.Y;
        }

        public void SetY(double y)
        {
            m_drawEngineType.Y = m_drawEngineType.Y is int ? (dynamic)System.Convert.ToInt32(Math.Round(y)) : y;
        }

        public void SetY(int y)
        {
            m_drawEngineType.Y = y;
        }


        #endregion

    }
}
