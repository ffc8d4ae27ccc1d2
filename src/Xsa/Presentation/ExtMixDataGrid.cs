/*
 * Turns an external mixer setup into a list of string rows for a data grid, one row per band whose
 * minimum or maximum frequency is nonzero. ExtMixData holds the four display strings of a row and
 * raises PropertyChanged whenever a property is set, so a bound grid refreshes. ExtMixDataUtil
 * builds these rows, formatting frequencies through two reused frequency parameters.
 */
using Agilent.SAPhysics.ExternalMixing;
using Keysight.SA.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace Xsa.Presentation
{
    /// <summary>
    /// The constructor raises no event; only the property setters notify, each passing the name
    /// that bindings look for.
    /// </summary>
    public class ExtMixData : INotifyPropertyChanged
    {
        private string m_Harmonic;
        private string m_OnOff;
        private string m_StartFreq;
        private string m_StopFreq;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="harmonic"></param>
        /// <param name="onOff"></param>
        /// <param name="startFreq"></param>
        /// <param name="stopFreq"></param>
        public ExtMixData(string harmonic, string onOff, string startFreq, string stopFreq)
        {
            m_Harmonic = harmonic;
            m_OnOff = onOff;
            m_StartFreq = startFreq;
            m_StopFreq = stopFreq;
        }
        public string Harmonic
        {
            get
            {
                return this.m_Harmonic;
            }
            set
            {
                this.m_Harmonic = value;
                this.NotifyPropertyChanged("Harmonic");
            }
        }
        /// <summary>
        /// Backed by m_OnOff, which GetExtMixDataList fills with "On" or "Off". The event name must
        /// match this property's name, not the field's.
        /// </summary>
        public string LODoubler
        {
            get
            {
                return this.m_OnOff;
            }
            set
            {
                this.m_OnOff = value;
                this.NotifyPropertyChanged("LODoubler");
            }
        }
        public string StartFreq
        {
            get
            {
                return this.m_StartFreq;
            }
            set
            {
                this.m_StartFreq = value;
                this.NotifyPropertyChanged("StartFreq");
            }
        }
        public string StopFreq
        {
            get
            {
                return this.m_StopFreq;
            }
            set
            {
                this.m_StopFreq = value;
                this.NotifyPropertyChanged("StopFreq");
            }
        }
        private void NotifyPropertyChanged(string name)
        {
            // When nothing is subscribed, no event is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    public class ExtMixDataUtil
    {
        /// <summary>
        /// This function returns a list with the same info as the mixer setup, for use in DataGrid
        /// </summary>
        /// <param name="mixerSetup"></param>
        /// <returns></returns>
        public static List<ExtMixData> GetExtMixDataList(MixerSetup mixerSetup)
        {
            List<ExtMixData> dataList = new List<ExtMixData>();

            // Both parameters serve only as formatters with the "{0:A4}Hz" format and are reused
            // for every band, so each row's strings are taken from FormattedValue before the next
            // assignment.
            IFrequencyParameter minFreqParam = new FrequencyParameter();
            ((ISetting)minFreqParam).Key = "ExtMixSetup_MinFreq";
            ((IDataObject)minFreqParam).FormatString = "{0:A4}Hz";
            minFreqParam.Value = 0;

            IFrequencyParameter maxFreqParam = new FrequencyParameter();
            ((ISetting)maxFreqParam).Key = "ExtMixSetup_MaxFreq";
            ((IDataObject)maxFreqParam).FormatString = "{0:A4}Hz";
            maxFreqParam.Value = 0;

            // Fill the table with the current mixer setup data
            for (int index = 0; index < mixerSetup.Harmonic.Length; index++)
            {
                // Harmonic sets the row count. LODoubler, MinFreq and MaxFreq are read at the same
                // index, so each must be at least as long as Harmonic.
                int nHarm = mixerSetup.Harmonic[index];
                string onOff;
                if (mixerSetup.LODoubler[index])
                {
                    onOff = "On";
                }
                else
                {
                    onOff = "Off";
                }

                // The test below reads the values back from the parameters. A band with both
                // limits 0 is left out, while one with MinFreq 0 and a nonzero MaxFreq becomes a
                // row.
                minFreqParam.Value = mixerSetup.MinFreq[index];
                maxFreqParam.Value = mixerSetup.MaxFreq[index];

                // Filter the empty bands
                if ((minFreqParam.Value != 0) || (maxFreqParam.Value != 0))
                {
                    string startFreqStr = minFreqParam.FormattedValue;
                    string stopFreqStr = maxFreqParam.FormattedValue;

                    dataList.Add(new ExtMixData(nHarm.ToString(), onOff, startFreqStr, stopFreqStr));
                }
            }

            // Empty when Harmonic is empty or no band has a nonzero limit.
            return dataList;
        }
    }
}
