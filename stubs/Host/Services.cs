// Stand-in for the instrument framework's service contracts that the presentation services use:
// the message service, the UI change notification, the state manager's save/recall contracts, the
// view manager, the internal source, the resource managers (Agilent.SA.InstInterfaces), the data
// serializers (Agilent.SA.Serialize), the application container (Agilent.SA.Application), the
// run-time diagnostics (Agilent.SA.Diagnostic) and the trace enums (Agilent.SA.Types).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;

namespace Agilent.SA.InstInterfaces
{
    /// <summary>Error numbers of the save/recall and settings errors (positive, below 1000).</summary>
    public enum ScpiStatusNumber
    {
        SettingsConflict = 221,
        SaveRecallExecutionError = 230,
        SaveRecallNotAllowed = 231,
        SaveRecallBadFile = 232,
        SaveRecallMediaProtected = 233,
        SaveRecallMachineSettingMismatch = 234,
        SaveRecallInvalidFormat = 235,
    }

    /// <summary>One line of the status line or the error history: an error number (a repeat adds 1000), or 0 for other messages.</summary>
    public class MessageOrStatusItem
    {
        public object Id { get; set; } = 0;
        public string Message { get; set; }
    }

    public interface IMessageService
    {
        void PostErrorMsg(ScpiStatusNumber number, string message);
        void PostErrorMsg(ScpiStatusNumber number, ResourceManager resources, string key, params object[] args);
        void PostWarningMsg(ScpiStatusNumber number, string message);
        void PostAdvisoryMsg(string message);
        void PostPopupAdvisoryMsg(string message);
        void ClearPopupAdvisoryMsg();
        void GetStatusLineItems(out object[] items);
        void GetShowErrorsItems(out object[] items);
    }

    public interface IUiDispatchService
    {
        void ConditionalDispatch(Action action);
    }

    public interface IUiInstigator
    {
        void Attach(EventHandler handler, IUiDispatchService dispatcher = null);
        void Detach(EventHandler handler);
    }

    public interface IUiDataProvider<T> : IUiInstigator
    {
        T Data { get; }
    }

    public interface IRefCountDiag
    {
        int RefCount { get; }
    }

    public interface ISaveRecallService
    {
    }

    public interface IRecallWarning
    {
        string WarningMessage { get; }
        ScpiStatusNumber StatusNumber { get; }
    }

    public interface IStateManager
    {
        IDataSerializer FindDataSerializer(DataContainerType type, Agilent.SA.Application.IApplicationInfo application);
        void StoreSavedInfo(DataContainerType type, string path, int index = 0);
    }

    public interface ISaveRecall
    {
        bool SaveState(string filename, FileType type);
        bool SaveState(int register, string suffix);
        bool RecallState(string filename);
        bool RecallState(int register, string suffix);
        bool SaveScreenImage(string filename);
        bool SaveScreenImage(Stream stream);
        bool ExportData(string filename, DataContainerType type, int index);
        bool ImportData(string filename, DataContainerType type, int index, List<IRecallWarning> warnings);
        void ExportSequence(string filename, bool hasSource, bool hasAnalyzer);
        void ImportSequence(string filename, bool hasSource, bool hasAnalyzer);
    }

    /// <summary>The key the view manager is registered under.</summary>
    public interface IVirtualViewManager
    {
    }

    public interface IVirtualViewManagerSaveRecall
    {
        Hashtable SaveState();
        void RecallState(Hashtable state);
    }

    public interface IInternalSourceCtrl
    {
        void SaveWfmSequence(string filename);
    }

    public interface ISAResourceManagerFactory
    {
        ISAResourceManager GetResourceManager(string name);
    }

    public interface ISAResourceManager
    {
        ResourceManager GetResourceManager(string key);
        string GetMessage(string key, params object[] args);
    }
}

namespace Agilent.SA.Serialize
{
    public enum DataContainerType
    {
        State,
        TraceState,
        TraceData,
        Screen,
        UserState,
        DataInputCorrection,
        MixerTable,
    }

    public enum FileType
    {
        BinaryIo,
    }

    public interface IDataSerializer
    {
        string FolderDirectory { get; }
        string FileNameFilter { get; }
        string ImportLegacyFileNameFilter { get; }
        int FilterIndex { get; set; }
        string FileExtension { get; set; }
        string AutoFilePrefix { get; }
        int AutoFileNumber { get; }
        string LastFilePath { get; set; }
        bool CheckFileExtension(string filename);
    }

    public interface IDataSerializerContainer
    {
        IDataSerializer FindDataSerializer(DataContainerType type);
    }

    public static class SerializeService
    {
        public static string ConvertRegisterIndexToFileName(int register, string suffix)
        {
            return "Register" + register.ToString("00") + suffix;
        }
    }

    public class DataSerializerBase
    {
        /// <summary>The number after that of "Prefix_NNNN.ext" (0 when the name has none), skipping numbers taken in its folder.</summary>
        public static int GetNextFileNumber(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            int number;
            int next = name.Length > 5 && name[name.Length - 5] == '_' && int.TryParse(name.Substring(name.Length - 4), out number) ? number + 1 : 0;
            string prefix = next > 0 ? name.Substring(0, name.Length - 5) : name;
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            while (File.Exists(Path.Combine(folder, prefix + "_" + next.ToString("0000") + Path.GetExtension(path))))
            {
                next++;
            }
            return next;
        }
    }
}

namespace Agilent.SA.Application
{
    public interface IApplicationInfo
    {
        string ScpiName { get; }
    }

    public interface IApplication
    {
        string LastStatePath { get; set; }
        string LastScreenPath { get; set; }
    }

    public interface IApplicationContainer
    {
        IApplicationInfo CurrentApplicationInfo { get; }
        object CurrentApplication { get; }
    }
}

namespace Agilent.SA.Diagnostic
{
    public enum DiagRuntimeCategory
    {
        SaveRecall,
    }

    /// <summary>Times an operation and logs how long it took.</summary>
    public class DiagRuntimeIntervalTimer
    {
        private readonly string m_name;
        private readonly DiagRuntimeCategory m_category;
        private readonly Stopwatch m_watch = Stopwatch.StartNew();

        public DiagRuntimeIntervalTimer(string name, DiagRuntimeCategory category)
        {
            m_name = name;
            m_category = category;
        }

        public void Stop(string result)
        {
            m_watch.Stop();
            MessageLogger.Instance.PublishData(string.Format("{0}: {1} {2} in {3} ms", m_category, m_name, result, m_watch.ElapsedMilliseconds), EventLogEntryType.Information);
        }
    }
}

namespace Agilent.SA.Types
{
    public enum TraceWAll { w1, w2, w3, w4, w5, w6, max, min, average, fast, math1, math2, track, none }

    public enum TraceWOAll { w1, w2, w3, w4, w5, w6, max, min, average, fast, math1, math2, none }
}

namespace Agilent.SA.Utils
{
    /// <summary>Where the user's saved files live: a personal folder under Root, which a host or test sets.</summary>
    public static class SaveRecallHelper
    {
        public static string Root { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public const string FolderNameForState = "state";
        public const string FolderNameForScreenConfig = "screenConfig";
        public const string FolderNameForSequence = "sequence";
        public const string FolderNameForWaveformSequence = "waveformSequence";

        public static string GetPersonalFolder()
        {
            string folder = Path.Combine(Root, "SignalAnalyzer");
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
