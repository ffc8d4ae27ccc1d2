using System;

namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// Delegate that defines a method for handling the DisposingEventArgs.  
    /// </summary>
    public delegate void DisposingEventHandler(object sender, DisposingEventArgs e);

    /// <summary>
    /// Event arguments of the DisposingEventArgs.  
    /// </summary>
    public class DisposingEventArgs : EventArgs
    {
        /// <summary>
        /// flag to detect the disposing.  
        /// </summary>
        protected bool m_disposeValue;

        /// <summary>
        /// DisposingEventArgs constructor.  
        ///
        /// </summary>
        ///
        /// <param name="disposeValue"> Flag to detect the disposing.  </param>
        ///
        public DisposingEventArgs(bool disposeValue)
        {
            // The flag is stored as given; handlers may change it later through the DisposeValue
            // setter.
            m_disposeValue = disposeValue;
        }

        /// <summary>
        /// Gets or sets a value to detect the disposing.  
        /// </summary>
        public bool DisposeValue
        {
            get { return this.m_disposeValue; }
            set { this.m_disposeValue = value; }
        }
    }

    /// <summary>
    /// Delegate that defines a method for handling the SizeChangedCalledEventArgs.  
    /// </summary>
    public delegate void SizeChangedCalledEventHandler(object sender, SizeChangedCalledEventArgs e);

    /// <summary>
    /// Event Arguments of the SizeChangedCalledEventArgs.  
    /// </summary>
    public class SizeChangedCalledEventArgs : EventArgs
    {
        /// <summary>
        /// height of control.  
        /// </summary>
        protected Double m_height;

        /// <summary>
        /// width of control.  
        /// </summary>
        protected Double m_width;

        /// <summary>
        /// Initializes a new instance.  
        /// </summary>
        public SizeChangedCalledEventArgs()
        { }

        /// <summary>
        /// Gets or sets the value of the Height of the control.  
        /// </summary>
        public double Height
        {
            // Holds 0 until a value is set, because the parameterless constructor leaves both
            // sizes unset.
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// Gets or sets the value of the Width of the control.  
        /// </summary>
        public double Width
        {
            // Width follows the same rule: 0 unless the sender sets it before raising the event.
            get { return m_width; }
            set { m_width = value; }
        }
    }
}
