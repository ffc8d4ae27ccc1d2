/*
 * A list of carrier annotations with one visibility switch. The constructor sets Visible to false.
 * Draw paints nothing while Visible is false; otherwise it asks each item in list order to draw
 * itself with the same colour.
 */
using System.Collections.Generic;
using System.Drawing;

using Agilent.SA.Graph;

namespace Agilent.SA.Spectrum
{
    /// <summary>
    /// Carrier信息集合
    /// </summary>
    public class CarrierInfoCollection : List<CarrierInfoAnnotation>
    {    
        public CarrierInfoCollection()
        {
            this.Visible = false;
        }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// 画Carrier信息标注
        /// </summary>
        /// <param name="g">graphics</param>
        /// <param name="map">map</param>     
        internal void Draw(Graphics g, CoordMap map, Color c)
        {        
            if (!this.Visible)
            {
                return;
            }

            // Each item still applies its own checks, so an invalid carrier is skipped without
            // stopping the rest.
            foreach (CarrierInfoAnnotation carrierInfo in this)
            {
                carrierInfo.Draw(g, map, c);
            }
        }
    }
}
