// Stand-ins for the instrument application's services that the presentation services reach
// through InstrumentServiceProvider: the message service, the application container, the resource
// texts, the view manager and the state manager with its data serializers. A host, the example or
// a test creates them and registers them (Register does it for all of them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;

namespace InstrumentHost
{
    /// <summary>Keeps what is posted: errors and warnings go to the error history, every message to the status line.</summary>
    public class MessageService : IMessageService
    {
        private readonly List<MessageOrStatusItem> m_statusLine = new List<MessageOrStatusItem>();
        private readonly List<MessageOrStatusItem> m_history = new List<MessageOrStatusItem>();

        public string Popup { get; private set; }

        public void PostErrorMsg(ScpiStatusNumber number, string message)
        {
            Post((int)number, message);
        }

        public void PostErrorMsg(ScpiStatusNumber number, ResourceManager resources, string key, params object[] args)
        {
            Post((int)number, string.Format(resources.GetString(key) ?? key, args));
        }

        public void PostWarningMsg(ScpiStatusNumber number, string message)
        {
            Post((int)number, message);
        }

        public void PostAdvisoryMsg(string message)
        {
            lock (m_statusLine) m_statusLine.Add(new MessageOrStatusItem { Message = message });
        }

        public void PostPopupAdvisoryMsg(string message)
        {
            Popup = message;
        }

        public void ClearPopupAdvisoryMsg()
        {
            Popup = null;
        }

        public void GetStatusLineItems(out object[] items)
        {
            lock (m_statusLine) items = m_statusLine.ToArray();
        }

        public void GetShowErrorsItems(out object[] items)
        {
            lock (m_statusLine) items = m_history.ToArray();
        }

        /// <summary>An error posted again right after itself is a repeat, numbered 1000 higher.</summary>
        private void Post(int number, string message)
        {
            lock (m_statusLine)
            {
                MessageOrStatusItem last = m_history.LastOrDefault();
                int id = last != null && (int)last.Id % 1000 == number ? number + 1000 : number;
                MessageOrStatusItem item = new MessageOrStatusItem { Id = id, Message = message };
                m_history.Add(item);
                m_statusLine.Add(item);
            }
        }
    }

    /// <summary>The running application: its SCPI name and the last state and screen paths.</summary>
    public class ApplicationContainer : IApplicationContainer, IApplication, IApplicationInfo
    {
        public ApplicationContainer(string scpiName)
        {
            ScpiName = scpiName;
        }

        public string ScpiName { get; private set; }
        public string LastStatePath { get; set; }
        public string LastScreenPath { get; set; }
        public IApplicationInfo CurrentApplicationInfo { get { return this; } }
        public object CurrentApplication { get { return this; } }
    }

    /// <summary>The texts of the save/recall messages, with {0} for a file name or register.</summary>
    public class Texts : ResourceManager, ISAResourceManagerFactory, ISAResourceManager
    {
        private static readonly Dictionary<string, string> s_texts = new Dictionary<string, string>
        {
            { "SaveRecall.NoFilenamesAvailable", "No file names available" },
            { "SaveRecall.InvalidFileName", "Invalid file name" },
            { "SaveRecall.DirectoryNotFound", "Directory not found" },
            { "SaveRecall.NameTooLong", "File name too long" },
            { "SaveRecall.WrongExtensionForState", "State files must have the extension .state" },
            { "SaveRecall.WrongExtensionForTrace", "Trace files must have the extension .trace" },
            { "SaveRecall.WrongExtensionForScreen", "Screen images must have the extension .png" },
            { "SaveRecall.WrongExtensionsForScreen", "Screen images must have one of the extensions {0}" },
            { "SaveRecall.WrongExtensionForScreenConfig", "Screen configurations must have the extension .screen" },
            { "SaveRecall.WrongExtensionForData", "Data files must have the extension {0}" },
            { "SaveRecall.WrongExtensionForSequence", "Sequences must have the extension .txt" },
            { "SaveRecall.Saving", "Saving..." },
            { "SaveRecall.FileSaved", "File <{0}> saved" },
            { "SaveRecall.SaveStateToRegisterSuccess", "State saved to register {0}" },
            { "SaveRecall.SaveTraceToRegisterSuccess", "Trace saved to register {0}" },
            { "SaveRecall.Recalling", "Recalling..." },
            { "SaveRecall.FileRecalled", "File <{0}> recalled" },
            { "SaveRecall.RecallStateFromRegisterSuccess", "State recalled from register {0}" },
            { "SaveRecall.RecallTraceFromRegisterSuccess", "Trace recalled from register {0}" },
        };

        public ISAResourceManager GetResourceManager(string name)
        {
            return this;
        }

        ResourceManager ISAResourceManager.GetResourceManager(string key)
        {
            return this;
        }

        public string GetMessage(string key, params object[] args)
        {
            return string.Format(GetString(key), args);
        }

        /// <summary>
        /// A name that is not in the table gives back the name itself in this stub, whereas .NET's
        /// ResourceManager gives null for a name it has no resource for; callers that test the
        /// result for null never see null here.
        /// </summary>
        public override string GetString(string name)
        {
            string text;
            return s_texts.TryGetValue(name, out text) ? text : name;
        }

        /// <summary>
        /// The culture argument is ignored, so every culture gets the same English text, unlike
        /// .NET's ResourceManager, which looks up the resources of the given culture and falls back
        /// through its parent cultures.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            return GetString(name);
        }
    }

    /// <summary>The screen layout, kept as a table of view settings.</summary>
    public class ViewManager : IVirtualViewManager, IVirtualViewManagerSaveRecall
    {
        public Hashtable Layout { get; private set; } = new Hashtable();

        public Hashtable SaveState()
        {
            return (Hashtable)Layout.Clone();
        }

        public void RecallState(Hashtable state)
        {
            Layout = (Hashtable)state.Clone();
        }
    }

    public class RecallWarning : IRecallWarning
    {
        public RecallWarning(string message, ScpiStatusNumber number)
        {
            WarningMessage = message;
            StatusNumber = number;
        }

        public string WarningMessage { get; private set; }
        public ScpiStatusNumber StatusNumber { get; private set; }
    }

    /// <summary>Describes the files of one kind of data: folder, filter, extension and automatic names.</summary>
    public class DataSerializer : IDataSerializer
    {
        public DataSerializer(string folder, string prefix, string extension, string description)
        {
            FolderDirectory = folder;
            AutoFilePrefix = prefix;
            FileExtension = extension;
            FileNameFilter = description + " (*." + extension + ")|*." + extension + "|All (*.*)|*.*";
            ImportLegacyFileNameFilter = FileNameFilter + "|";
            FilterIndex = 1;
        }

        public string FolderDirectory { get; private set; }
        public string FileNameFilter { get; private set; }
        public string ImportLegacyFileNameFilter { get; private set; }
        public int FilterIndex { get; set; }
        public string FileExtension { get; set; }
        public string AutoFilePrefix { get; private set; }
        public string LastFilePath { get; set; }

        public int AutoFileNumber
        {
            get { return DataSerializerBase.GetNextFileNumber(Path.Combine(FolderDirectory, AutoFilePrefix + "." + FileExtension)); }
        }

        public bool CheckFileExtension(string filename)
        {
            return string.Equals(Path.GetExtension(filename), "." + FileExtension, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// The instrument's state manager over a small state of its own: named settings, traces and a
    /// sequence. States are "name=value" lines, traces one value a line, sequences "[Source]" and
    /// "[Analyzer]" sections; the screen image is a PNG of Screen.
    /// </summary>
    public class StateManager : IStateManager, ISaveRecall, IDataSerializerContainer, IInternalSourceCtrl
    {
        private readonly IApplicationInfo m_application;

        public StateManager(IApplicationInfo application)
        {
            m_application = application;
        }

        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();
        public Dictionary<int, double[]> Traces { get; } = new Dictionary<int, double[]>();
        public List<string> SourceSequence { get; } = new List<string>();
        public List<string> AnalyzerSequence { get; } = new List<string>();
        public Control Screen { get; set; }
        public Dictionary<DataContainerType, string> SavedInfo { get; } = new Dictionary<DataContainerType, string>();

        public IDataSerializer FindDataSerializer(DataContainerType type)
        {
            return FindDataSerializer(type, m_application);
        }

        public IDataSerializer FindDataSerializer(DataContainerType type, IApplicationInfo application)
        {
            string folder = Path.Combine(SaveRecallHelper.GetPersonalFolder(), application.ScpiName, "data", type.ToString());
            switch (type)
            {
                case DataContainerType.TraceData: return new DataSerializer(folder, "Trace", "csv", "Trace data");
                case DataContainerType.DataInputCorrection: return new DataSerializer(folder, "Correction", "csv", "Amplitude correction");
                case DataContainerType.MixerTable: return new DataSerializer(folder, "Mixer", "csv", "Mixer table");
                case DataContainerType.Screen: return new DataSerializer(folder, "Screen", "png", "Screen image");
                default: return new DataSerializer(folder, "State", "state", "State");
            }
        }

        public void StoreSavedInfo(DataContainerType type, string path, int index = 0)
        {
            SavedInfo[type] = index == 0 ? path : path + "#" + index;
        }

        public bool SaveState(string filename, FileType type)
        {
            File.WriteAllLines(filename, Settings.Select(setting => setting.Key + "=" + setting.Value));
            return true;
        }

        public bool SaveState(int register, string suffix)
        {
            return SaveState(RegisterPath(register, suffix), FileType.BinaryIo);
        }

        /// <summary>Reads a state back; a line that is no "name=value" makes the file invalid.</summary>
        public bool RecallState(string filename)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(filename))
            {
                int equals = line.IndexOf('=');
                if (equals <= 0)
                {
                    throw new InvalidDataException("Not a state file: " + Path.GetFileName(filename));
                }
                settings[line.Substring(0, equals)] = line.Substring(equals + 1);
            }
            Settings.Clear();
            foreach (KeyValuePair<string, string> setting in settings)
            {
                Settings.Add(setting.Key, setting.Value);
            }
            return true;
        }

        public bool RecallState(int register, string suffix)
        {
            return RecallState(RegisterPath(register, suffix));
        }

        public bool SaveScreenImage(string filename)
        {
            using (Stream stream = File.Create(filename))
            {
                return SaveScreenImage(stream);
            }
        }

        public bool SaveScreenImage(Stream stream)
        {
            if (Screen == null)
            {
                throw new InvalidOperationException("No screen to save");
            }
            using (Bitmap image = new Bitmap(Screen.Width, Screen.Height))
            {
                Screen.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                image.Save(stream, ImageFormat.Png);
            }
            return true;
        }

        public bool ExportData(string filename, DataContainerType type, int index)
        {
            double[] trace;
            if (!Traces.TryGetValue(index, out trace))
            {
                return false;
            }
            File.WriteAllLines(filename, trace.Select(value => value.ToString("R", CultureInfo.InvariantCulture)));
            return true;
        }

        /// <summary>Reads a trace; lines that are no number are skipped with a warning, a file with no number is invalid.</summary>
        public bool ImportData(string filename, DataContainerType type, int index, List<IRecallWarning> warnings)
        {
            List<double> values = new List<double>();
            string[] lines = File.ReadAllLines(filename);
            for (int i = 0; i < lines.Length; i++)
            {
                double value;
                if (double.TryParse(lines[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    values.Add(value);
                }
                else
                {
                    warnings.Add(new RecallWarning("Line " + (i + 1) + " skipped", ScpiStatusNumber.SaveRecallInvalidFormat));
                }
            }
            if (values.Count == 0)
            {
                throw new InvalidDataException("No trace data in " + Path.GetFileName(filename));
            }
            Traces[index] = values.ToArray();
            return true;
        }

        public void ExportSequence(string filename, bool hasSource, bool hasAnalyzer)
        {
            List<string> lines = new List<string>();
            if (hasSource) { lines.Add("[Source]"); lines.AddRange(SourceSequence); }
            if (hasAnalyzer) { lines.Add("[Analyzer]"); lines.AddRange(AnalyzerSequence); }
            File.WriteAllLines(filename, lines);
        }

        public void ImportSequence(string filename, bool hasSource, bool hasAnalyzer)
        {
            List<string> section = null;
            List<string> source = new List<string>(), analyzer = new List<string>();
            foreach (string line in File.ReadAllLines(filename))
            {
                if (line == "[Source]") section = source;
                else if (line == "[Analyzer]") section = analyzer;
                else if (section == null) throw new InvalidDataException("Not a sequence file: " + Path.GetFileName(filename));
                else section.Add(line);
            }
            if (hasSource) { SourceSequence.Clear(); SourceSequence.AddRange(source); }
            if (hasAnalyzer) { AnalyzerSequence.Clear(); AnalyzerSequence.AddRange(analyzer); }
        }

        public void SaveWfmSequence(string filename)
        {
            File.WriteAllLines(filename, SourceSequence);
        }

        private static string RegisterPath(int register, string suffix)
        {
            string folder = Path.Combine(SaveRecallHelper.GetPersonalFolder(), "system");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, SerializeService.ConvertRegisterIndexToFileName(register, suffix));
        }
    }

    public static class Services
    {
        /// <summary>Registers a fresh set of the application's services and gives back the state manager.</summary>
        public static StateManager Register(string scpiName = "SA")
        {
            ApplicationContainer application = new ApplicationContainer(scpiName);
            StateManager states = new StateManager(application);
            InstrumentServiceProvider.AddService(typeof(IApplicationContainer), application);
            InstrumentServiceProvider.AddService(typeof(IStateManager), states);
            InstrumentServiceProvider.AddService(typeof(IInternalSourceCtrl), states);
            InstrumentServiceProvider.AddService(typeof(IMessageService), new MessageService());
            InstrumentServiceProvider.AddService(typeof(ISAResourceManagerFactory), new Texts());
            InstrumentServiceProvider.AddService(typeof(IVirtualViewManager), new ViewManager());
            return states;
        }
    }
}
