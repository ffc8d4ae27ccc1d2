/*
 * Builds the text for the result lines of the data view: an x-value line and a y-result whose name
 * and unit depend on band-function mode, absolute or delta mode, and the current y unit. SetYUnit
 * clears a shared buffer and copies the current unit into both marker displays. It then builds the
 * unit string directly or through BandFunctionAbsUnit or BandFunctionRelativeUnit, and writes the
 * label and unit to the Result display. YUnitConvert must be set before SetYUnit or Update runs,
 * because every path dereferences it. IsFreqDomain swaps the power and density labels between band
 * and interval names and, when IsXUnitAuto is set, the x unit.
 */
using System;
using System.Text;
using System.Collections;

using Agilent.SA.Graph;
using Agilent.SA.Types;

namespace Agilent.SA.Spectrum
{
    /// <summary>
    /// DataView左下角result的集合
    /// </summary>
    public class ResultDisplay
    {
        /// <summary>
        /// x-value line; the XUnit setter switches its IsFreq flag.
        /// </summary>
        private XDisplay m_firstLineRes;
        /// <summary>
        /// Selected marker; its BFMode and Unit decide the y-result label and unit string.
        /// </summary>
        private MarkerYDisplay m_secondLineRes;
        /// <summary>
        /// Reference marker used in delta mode; its BFMode decides which relative unit form is
        /// built.
        /// </summary>
        private MarkerYDisplay m_secondLineResRef;
        private bool m_visible;
        private bool m_delta;
        /// <summary>
        /// Maps each BandFunctionType to the label shown as the Result name; the Power and Density
        /// entries are rewritten by IsFreqDomain.
        /// </summary>
        private Hashtable m_bandFunctionLabels;
        private XUnitType m_xunitType;
        private TextDisplay[] m_xDisplay;
        /// <summary>
        /// Reused buffer, emptied at the start of every SetYUnit call.
        /// </summary>
        private StringBuilder m_yUnit;
        private TextDisplay m_yResult;
        private UnitConversion m_unitsConvert;
        /// <summary>
        /// When true, each assignment to IsFreqDomain also switches XUnit between Frequency and
        /// Time.
        /// </summary>
        private bool m_isXUnitAuto;
        /// <summary>
        /// Starts true, matching the band labels stored by the constructor.
        /// </summary>
        private bool m_isFreqDomain = true;

        //相对单位
        private readonly string m_relativeUnitLog = "dB";

        //频域和时域的字符不一样
        private readonly string m_bandDensity = "Band Density";
        private readonly string m_bandPower = "Band Power";
        private readonly string m_intDensity = "Interval Density";
        private readonly string m_intPower = "Interval Power";

        public ResultDisplay()
        {
            m_bandFunctionLabels = new Hashtable();
            // Off maps to an empty label, so no name is shown when no band function is active.
            m_bandFunctionLabels[BandFunctionType.Off] = "";
            m_bandFunctionLabels[BandFunctionType.Noise] = "Noise";
            m_bandFunctionLabels[BandFunctionType.Power] = m_bandPower;
            m_bandFunctionLabels[BandFunctionType.Density] = m_bandDensity;

            // Index 0 and 3 hold frequency displays, 1 and 2 time displays.
            m_xDisplay = new TextDisplay[4];
            m_xDisplay[0] = new FreqDisplay("", 0, 0, 0, 0);
            m_xDisplay[2] = new TimeDisplay("", 0, 0, 0, 0);//OR
            m_xDisplay[1] = new TimeDisplay("", 0, 0, 0, 0);//LR
            m_xDisplay[3] = new FreqDisplay("", 0, 0, 0, 0);//IR

            m_firstLineRes = new XDisplay("");
            // Must run after m_firstLineRes exists, because the XUnit setter writes its IsFreq
            // flag.
            this.XUnit = XUnitType.Frequency;

            m_secondLineRes = new MarkerYDisplay("", 0, 0, 0, 0);
            m_secondLineRes.UnitType = YUnitType.dBm;

            m_secondLineResRef = new MarkerYDisplay("", 0, 0, 0, 0);
            m_secondLineResRef.UnitType = YUnitType.dBm;

            // Initial capacity only; the builder can grow past 50 characters.
            int maxYUnitLength = 50;
            m_yUnit = new StringBuilder("", maxYUnitLength);

            m_yResult = new TextDisplay("", "");
        }

        public UnitConversion YUnitConvert
        {
            get { return m_unitsConvert; }
            set { m_unitsConvert = value; }
        }

        /// <summary>
        /// 是否是频域
        /// </summary>
        public bool IsFreqDomain
        {
            get
            {
                return this.m_isFreqDomain;
            }
            set
            {
                this.m_isFreqDomain = value;

                // For example, switching to time domain relabels Power as Interval Power and
                // Density as Interval Density.
                if (this.m_isFreqDomain)
                {
                    this.m_bandFunctionLabels[BandFunctionType.Power] = m_bandPower;
                    this.m_bandFunctionLabels[BandFunctionType.Density] = m_bandDensity;
                }
                else
                {
                    this.m_bandFunctionLabels[BandFunctionType.Power] = m_intPower;
                    this.m_bandFunctionLabels[BandFunctionType.Density] = m_intDensity;
                }

                // Without auto mode the x unit is left as the caller last set it.
                if (this.m_isXUnitAuto)
                {
                    if (this.m_isFreqDomain)
                    {
                        this.XUnit = XUnitType.Frequency;
                    }
                    else
                    {
                        this.XUnit = XUnitType.Time;
                    }
                }
            }
        }

        public XUnitType XUnit
        {
            set
            {
                m_xunitType = value;
                // InverseTime is displayed like a frequency.
                if (m_xunitType == XUnitType.Frequency || m_xunitType == XUnitType.InverseTime)
                {
                    m_firstLineRes.IsFreq = true;
                }
                else
                {
                    m_firstLineRes.IsFreq = false;
                }
            }
            get
            {
                return m_xunitType;
            }
        }

        /// <summary>
        /// 绝对类型功能选择时
        /// </summary>
        private void BandFunctionAbsUnit()
        {
            //Func mode other than Off
            switch (m_secondLineRes.BFMode)
            {
                // Noise and density are per-hertz values. A unit U that IsPowerUnit accepts
                // becomes U/Hz; any other unit becomes U/√Hz.
                case BandFunctionType.Noise: //Noise
                case BandFunctionType.Density: //BandDensity
                    if (m_unitsConvert.IsPowerUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append(m_secondLineRes.Unit + "/Hz");
                    }
                    else
                    {
                        m_yUnit.Append(m_secondLineRes.Unit + "/\u221AHz");
                    }

                    break;
                case BandFunctionType.Off: //Off
                // Power and Off keep the plain display unit.
                case BandFunctionType.Power: //BandPower
                    m_yUnit.Append(m_secondLineRes.Unit);
                    break;
            }
        }

        /// <summary>
        /// 判断是否是功率类型
        /// </summary>
        /// <param name="bfMode">BandFunctionType</param>
        /// <returns>功率类型</returns>
        private bool IsPowerFunction(BandFunctionType bfMode)
        {
            // Off counts as a power function, so an inactive band function is treated like band
            // power in relative units.
            return (bfMode == BandFunctionType.Off || bfMode == BandFunctionType.Power);
        }

        /// <summary>
        /// 相对类型功能选择时
        /// </summary>
        private void BandFunctionRelativeUnit()
        {
            // The selected marker holds a per-hertz value (noise or density).
            if (!this.IsPowerFunction(m_secondLineRes.BFMode))
            {
                // Per-hertz over power leaves a per-hertz ratio, such as dB/Hz for a log unit.
                if (this.IsPowerFunction(m_secondLineResRef.BFMode))
                {
                    if (m_unitsConvert.IsLogUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append(m_relativeUnitLog + "/Hz");
                    }
                    else if (m_unitsConvert.IsPowerUnit(m_secondLineRes.UnitType))
                    {
                        // For a power unit, only /Hz is appended.
                        m_yUnit.Append("/Hz"); // (W/W/Hz)是错误的，W/W/Hz与W/Hz只差个量纲，还是W/Hz
                    }
                    else if (m_unitsConvert.IsLinUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append("/\u221AHz");
                    }
                }
                else
                {
                    // Both markers are per-hertz, so the hertz cancels and a plain ratio remains.
                    // A unit that is not log, power or linear appends nothing, leaving the unit
                    // empty.
                    if (m_unitsConvert.IsLogUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append(m_relativeUnitLog);
                    }
                    else if (m_unitsConvert.IsPowerUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append("(W/W)");
                    }
                    else if (m_unitsConvert.IsLinUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append("V/V");
                    }
                }
            }
            else//freqOn
            {
                // Both markers are power-type, so the result is a plain ratio. For units that are
                // neither log nor power, Off yields (V/V) and Power yields (W/W).
                if (this.IsPowerFunction(m_secondLineResRef.BFMode))
                {
                    if (m_unitsConvert.IsLogUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append(m_relativeUnitLog);
                    }
                    else if (m_unitsConvert.IsPowerUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append("(W/W)");
                    }
                    else if (m_secondLineRes.BFMode == BandFunctionType.Off)
                    {
                        m_yUnit.Append("(V/V)");
                    }
                    else
                    {
                        m_yUnit.Append("(W/W)");
                    }
                }
                else
                {
                    // Power over a per-hertz reference multiplies by hertz, giving dB-Hz, Hz(W/W)
                    // or Hz(V/V).
                    if (m_unitsConvert.IsLogUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append(m_relativeUnitLog + "-Hz");
                    }
                    else if (m_unitsConvert.IsPowerUnit(m_secondLineRes.UnitType))
                    {
                        m_yUnit.Append("Hz(W/W)");
                    }
                    else if (m_secondLineRes.BFMode == BandFunctionType.Off)
                    {
                        m_yUnit.Append("Hz(V/V)");
                    }
                    else
                    {
                        m_yUnit.Append("Hz(W/W)");
                    }
                }
            }
        }

        /// <summary>
        /// 设置Y轴单位
        /// </summary>
        /// <param name="useBandFunctionUnit">true表示使用显示类型，false表示使用当前显示单位</param>
        public void SetYUnit(bool useBandFunctionUnit)
        {
            // Both markers take the current unit first, because the branches below read their Unit
            // and UnitType.
            m_secondLineRes.UnitType = m_unitsConvert.CurrentUnit;
            m_secondLineResRef.UnitType = m_unitsConvert.CurrentUnit;
            m_yUnit.Remove(0, m_yUnit.Length);

            //Abs
            if (!this.IsDelta)
            {
                // Absolute mode uses the plain unit when no band function is active or when the
                // caller asks for the display unit instead of the band-function unit.
                if (m_secondLineRes.BFMode == BandFunctionType.Off || !useBandFunctionUnit)
                {
                    m_yUnit.Append((m_secondLineRes.Unit));
                }
                else
                {
                    this.BandFunctionAbsUnit();
                }
            }
            else //Rel
            {
                // In delta mode with no band function on either marker, or when band-function
                // units are not wanted, the result is a plain ratio chosen from the current unit.
                if (((m_secondLineRes.BFMode == BandFunctionType.Off) && (m_secondLineResRef.BFMode == BandFunctionType.Off)) || !useBandFunctionUnit)
                {
                    if (m_unitsConvert.IsLogUnit(m_unitsConvert.CurrentUnit))
                    {
                        m_yUnit.Append(m_relativeUnitLog);
                    }
                    else if (m_unitsConvert.IsPowerUnit(m_unitsConvert.CurrentUnit))
                    {
                        m_yUnit.Append("(W/W)");
                    }
                    else
                    {
                        m_yUnit.Append("(V/V)");
                    }
                }
                else
                {
                    this.BandFunctionRelativeUnit();
                }
            }

            // The label comes from the selected marker's mode only; the reference marker's mode
            // affects just the unit.
            m_yResult.Name = (string)m_bandFunctionLabels[m_secondLineRes.BFMode];
            m_yResult.Unit = m_yUnit.ToString();

        }

        public void Update(bool annotationOn)
        {
            // With annotation off the stored label and unit stay unchanged; otherwise they are
            // rebuilt using band-function units.
            if (!annotationOn)
            {
                return;
            }

            this.SetYUnit(true);
        }

        public TextDisplay FirstLine
        {
            get { return m_firstLineRes; }
        }

        /// <summary>
        /// Callers set BFMode on this marker and on SecondLineRef before SetYUnit, which reads
        /// both.
        /// </summary>
        public MarkerYDisplay SelectMarkerText
        {
            get { return m_secondLineRes; }
        }

        public TextDisplay Result
        {
            get { return m_yResult; }
        }

        public MarkerYDisplay SecondLineRef
        {
            get { return m_secondLineResRef; }
        }

        public bool IsDelta
        {
            get { return m_delta; }
            set { m_delta = value; }
        }

        public bool IsVisible
        {
            // Only stored here; this class never reads it.
            get { return m_visible; }
            set { m_visible = value; }
        }

        /// <summary>
        /// 流扫插件使用此方法
        /// </summary>
        public bool IsXUnitAuto
        {
            // Setting this does not change XUnit by itself; it takes effect on the next
            // IsFreqDomain assignment.
            get { return m_isXUnitAuto; }
            set { m_isXUnitAuto = value; }
        }
    }
}
