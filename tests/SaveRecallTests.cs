/*
 * Drives the save and recall service end to end against registered host services, with one test
 * dialog class serving as both its save and its open dialog. Each test gets a fresh temporary
 * folder as the save root and a state holder whose Center setting starts at 1.5 GHz. A typical
 * test saves, changes that setting, recalls, and checks that the old value came back. Methods
 * taking a dialog flag read the path from the dialog's Answer, while the Do forms take the path
 * directly. Results are checked through the files written, the state holder and the messages
 * posted to the status line or the error list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using InstrumentHost;
using Xsa.Presentation;
using Xunit;

namespace Graph.Tests
{
    /// <summary>P1: save and recall through SaveRecallServiceBase, against the host's services.</summary>
    public class SaveRecallTests : IDisposable
    {
        /// <summary>
        /// The caller's dialog: answers OK with the file name it is given, adding DefaultExt to a
        /// name typed without one, and takes its filter as a file dialog does.
        /// </summary>
        private class Dialogs : ISavePresentation, IRecallPresentation
        {
            /// <summary>
            /// The path the next dialog returns; a test sets it before calling a dialog form.
            /// </summary>
            public string Answer;
            /// <summary>
            /// Count calls to ShowSavingState and ClearSavingState, so tests can check that each
            /// shown saving state was cleared.
            /// </summary>
            public int SavingShown, SavingCleared;
            /// <summary>
            /// With DefaultExt csv, an answer of trace1 becomes trace1.csv, while trace1.txt stays
            /// as it is. A null answer stays null and still returns OK.
            /// </summary>
            public SaveRecallDialogResult ShowSaveDialog() { FileName = Answer == null || Path.HasExtension(Answer) ? Answer : Answer + "." + DefaultExt; return SaveRecallDialogResult.OK; }
            public SaveRecallDialogResult ShowOpenDialog()
            {
                // Setting Filter on a WinForms file dialog throws ArgumentException for a
                // malformed filter string, so a bad filter from the service fails the test here.
                // The dialog is disposed without being shown.
                using (new System.Windows.Forms.OpenFileDialog { Filter = Filter }) { }
                FileName = Answer;
                return SaveRecallDialogResult.OK;
            }
            /// <summary>
            /// Reports prior UI work as done at once, so the service never waits.
            /// </summary>
            public bool WaitForPriorUiActions(int timeout) { return true; }
            public void ShowSavingState() { SavingShown++; }
            public void ClearSavingState() { SavingCleared++; }
            public bool State { get; set; }
            public string Prefix { get; set; }
            public string Dir { get; set; }
            public int AutoFilenameStartNumber { get; set; }
            public string FileName { get; set; }
            public int FilterIndex { get; set; }
            public string Filter { get; set; }
            public string DefaultExt { get; set; }
            public string FileExtension { get; set; }
            public string InitialDirectory { get; set; }
            public bool RestoreDirectory { get; set; }
            public DataContainerType DataTye { get; set; }
            public DataContainerType DataType { get; set; }
            public int DataIndex { get; set; }
            public bool GenerateAutoFileName { get; set; }
            public bool CheckFileExists { get; set; }
            public bool CheckPathExists { get; set; }
        }

        /// <summary>
        /// Unique for each test, since xUnit builds a new instance for every test. Format N gives
        /// 32 hex digits with no hyphens.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "SaveRecallTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before any test runs, so Dispose can restore it.
        /// </summary>
        private readonly string m_startDirectory = Environment.CurrentDirectory;
        private readonly StateManager m_states;
        private readonly Dialogs m_dialogs = new Dialogs();
        private readonly SaveRecallServiceBase m_service;

        /// <summary>
        /// Runs before every test. The root points at the fresh folder, so default directories land
        /// under it, as StateDefaultDirectory shows. Center at 1.5 GHz is the value that saves
        /// capture and recalls must bring back.
        /// </summary>
        public SaveRecallTests()
        {
            Directory.CreateDirectory(m_folder);
            SaveRecallHelper.Root = m_folder;
            m_states = Services.Register();
            m_states.Settings["Center"] = "1.5 GHz";
            m_service = new SaveRecallServiceBase(m_dialogs, m_dialogs);
        }

        /// <summary>The service moves the current directory to its dialogs' folders; it is put back before the folder goes.</summary>
        public void Dispose()
        {
            Environment.CurrentDirectory = m_startDirectory;
            // The delete is recursive, so subfolders the service created go as well.
            Directory.Delete(m_folder, true);
        }

        private string File(string name)
        {
            return Path.Combine(m_folder, name);
        }

        /// <summary>
        /// Reads the error list when errorsOnly is set and the status line otherwise, casting each
        /// item. Tests index the result in the order the messages were posted.
        /// </summary>
        private static MessageOrStatusItem[] Messages(bool errorsOnly = false)
        {
            object[] items;
            IMessageService messages = InstrumentServiceProvider.GetService<IMessageService>();
            if (errorsOnly) messages.GetShowErrorsItems(out items); else messages.GetStatusLineItems(out items);
            return items.Cast<MessageOrStatusItem>().ToArray();
        }

        /// <summary>
        /// Polls up to 100 times at 50 ms, about five seconds, for the file, then waits 100 ms more
        /// for the writing to end. Returns without error even if the file never appears.
        /// </summary>
        private static void WaitFor(string path)
        {
            for (int i = 0; i < 100 && !System.IO.File.Exists(path); i++) Thread.Sleep(50);
            Thread.Sleep(100);
        }

        [Fact]
        public void AStateSavedToAFileIsRecalledFromIt()
        {
            // A bare name: the save appends .state through the ref parameter. The status messages
            // name only the file, not its folder.
            string path = File("setup");
            Assert.True(m_service.DoSaveStateToFile(ref path, true, true));
            Assert.Equal(File("setup.state"), path);
            m_states.Settings["Center"] = "2 GHz";

            Assert.True(m_service.DoRecallStateFromFile(path, true));

            Assert.Equal("1.5 GHz", m_states.Settings["Center"]);
            Assert.Contains(Messages(), m => m.Message == "File <setup.state> saved");
            Assert.Contains(Messages(), m => m.Message == "File <setup.state> recalled");
            // Each saving state shown during the save and the recall must have been cleared.
            Assert.Equal(m_dialogs.SavingShown, m_dialogs.SavingCleared);
        }

        [Fact]
        public void AStateSavedToARegisterIsRecalledFromIt()
        {
            // Saves to register 3 with the .state extension. Register 4 is never saved, so its
            // time reads DateTime.MinValue.
            Assert.True(m_service.SaveStateToRegister(3, ".state"));
            m_states.Settings["Center"] = "2 GHz";

            Assert.True(m_service.RecallStateFromRegister(3, ".state"));

            Assert.Equal("1.5 GHz", m_states.Settings["Center"]);
            Assert.True(m_service.GetRegisterSavedDateTime(3, ".state") > DateTime.MinValue);
            Assert.Equal(DateTime.MinValue, m_service.GetRegisterSavedDateTime(4, ".state"));
            Assert.Contains(Messages(), m => m.Message == "State saved to register 3");
            Assert.Contains(Messages(), m => m.Message == "State recalled from register 3");
        }

        [Fact]
        public void TheRecallDialogOpensOnASystemWhereNothingWasSaved()
        {
            string path = File("first.state");
            Assert.True(m_service.DoSaveStateToFile(ref path, true, true));
            m_states.Settings["Center"] = "2 GHz";
            // The open dialog answers with the saved file, and RecallStateFromFile(true) reads
            // that path.
            m_dialogs.Answer = path;

            Assert.True(m_service.RecallStateFromFile(true));

            Assert.Equal("1.5 GHz", m_states.Settings["Center"]);
        }

        [Fact]
        public void CorrectionAndMixerTableImportsOfferAFilterTheDialogTakes()
        {
            System.IO.File.WriteAllLines(File("table.csv"), new[] { "1" });
            m_dialogs.Answer = File("table.csv");

            // The input-correction import hands the dialog a filter ending in *.ant, which
            // ShowOpenDialog passes through a real file dialog. The mixer-table import has no
            // assert, so the test passing means its filter was accepted too.
            m_service.ImportDataFromFile(DataContainerType.DataInputCorrection, 1);
            Assert.EndsWith("*.ant", m_dialogs.Filter);
            m_service.ImportDataFromFile(DataContainerType.MixerTable, 0);
        }

        [Fact]
        public void RecallingWhatCannotBeReadPostsAnError()
        {
            // Unreadable content posts InvalidFormat and a missing file posts ExecutionError; the
            // error list keeps that order.
            System.IO.File.WriteAllText(File("broken.state"), "no state here");

            Assert.False(m_service.DoRecallStateFromFile(File("broken.state"), true));
            Assert.False(m_service.DoRecallStateFromFile(File("missing.state"), true));

            MessageOrStatusItem[] errors = Messages(true);
            Assert.Equal((int)ScpiStatusNumber.SaveRecallInvalidFormat, errors[0].Id);
            Assert.Equal((int)ScpiStatusNumber.SaveRecallExecutionError, errors[1].Id);
        }

        [Fact]
        public void ATraceIsExportedAndImportedBack()
        {
            m_states.Traces[1] = new[] { -10.5, -20, -30.25 };
            string path = File("trace1");

            // The export appends .csv to the bare name, and importing into trace 2 must give the
            // same values as trace 1.
            Assert.True(m_service.DoExportDataToFile(ref path, DataContainerType.TraceData, 1));
            Assert.Equal(File("trace1.csv"), path);
            Assert.True(m_service.DoImportDataFromFile(path, DataContainerType.TraceData, 2));

            Assert.Equal(m_states.Traces[1], m_states.Traces[2]);
            Assert.Contains(Messages(), m => m.Message == "File <trace1.csv> recalled");
        }

        [Fact]
        public void AnImportThatSkipsLinesPostsAWarningAndOneWithNoDataAnError()
        {
            System.IO.File.WriteAllLines(File("partly.csv"), new[] { "-10", "n/a", "-30" });
            System.IO.File.WriteAllLines(File("empty.csv"), new[] { "n/a" });

            Assert.True(m_service.DoImportDataFromFile(File("partly.csv"), DataContainerType.TraceData, 1));
            Assert.False(m_service.DoImportDataFromFile(File("empty.csv"), DataContainerType.TraceData, 2));

            Assert.Equal(new[] { -10.0, -30 }, m_states.Traces[1]);
            MessageOrStatusItem[] errors = Messages(true);
            Assert.Equal("File <partly.csv> recalled Line 2 skipped", errors[0].Message);
            Assert.Equal((int)ScpiStatusNumber.SaveRecallInvalidFormat + 1000, errors[1].Id);
            Assert.False(m_states.Traces.ContainsKey(2));
        }

        [Fact]
        public void AScreenImageIsSavedAsAPicture()
        {
            // With no screen set, the stream save throws, yet the saving state is still cleared
            // once.
            Assert.Throws<InvalidOperationException>(() => m_service.DoSaveScreenImageToStream(new MemoryStream()));
            Assert.Equal(1, m_dialogs.SavingCleared);
            // A plain red 40 by 30 panel, so its centre pixel at 20, 15 must read back red from
            // the PNG.
            m_states.Screen = new System.Windows.Forms.Panel { Width = 40, Height = 30, BackColor = Color.Red };
            string path = File("shot");

            Assert.True(m_service.DoSaveScreenImageToFile(ref path));

            using (Bitmap image = new Bitmap(File("shot.png")))
            {
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(20, 15).ToArgb());
            }
            path = File("shot.bmp");
            // Only .png is accepted: a .bmp path fails, and the reason is the last error posted.
            Assert.False(m_service.DoSaveScreenImageToFile(ref path));
            Assert.Equal("Screen images must have the extension .png", Messages(true).Last().Message);

            System.IO.File.Delete(m_service.ScreenImageTempFilePath);
            m_dialogs.Answer = File("dialog.png");
            Assert.True(m_service.SaveScreenImageToFile());
            using (Bitmap image = new Bitmap(File("dialog.png")))
            {
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(20, 15).ToArgb());
            }
            IApplication application = (IApplication)InstrumentServiceProvider.GetService<IApplicationContainer>().CurrentApplication;
            Assert.Equal(File("dialog.png"), application.LastScreenPath);
            // The dialog save records the path as the last screen path, and in SavedInfo with the
            // #1 suffix.
            Assert.Equal(File("dialog.png") + "#1", m_states.SavedInfo[DataContainerType.Screen]);
        }

        [Fact]
        public void AScreenConfigurationIsSavedAndRecalled()
        {
            ViewManager views = (ViewManager)InstrumentServiceProvider.GetService(typeof(IVirtualViewManager));
            views.Layout["Window"] = "Spectrum";
            string path = File("layout");

            Assert.True(m_service.DoSaveScreenConfigToFile(ref path));
            // An empty table clears the layout, so the recall alone must restore Window=Spectrum.
            views.RecallState(new Hashtable());
            Assert.True(m_service.DoRecallScreenConfigFromFile(path));

            Assert.Equal(File("layout.screen"), path);
            Assert.Equal("Spectrum", views.Layout["Window"]);
            Assert.Equal(1, m_dialogs.SavingShown);
            Assert.Equal(1, m_dialogs.SavingCleared);
            // After the layout is cleared, the saved file must be smaller, which shows the layout
            // entries are written. A missing file then fails with Invalid file name.
            long length = new FileInfo(path).Length;
            views.Layout.Clear();
            Assert.True(m_service.DoSaveScreenConfigToFile(ref path));
            Assert.True(new FileInfo(path).Length < length);
            Assert.False(m_service.DoRecallScreenConfigFromFile(File("none.screen")));
            Assert.Equal("Invalid file name", Messages(true).Last().Message);
        }

        [Fact]
        public void ASequenceIsExportedAndImported()
        {
            m_states.SourceSequence.Add("1 GHz -10 dBm");
            m_states.AnalyzerSequence.Add("RBW 1 MHz");

            // With both flags true, source and analyzer sequences are exported. Importing with the
            // second flag false brings back only the source sequence.
            m_service.ExportSequenceToFileByScpi("list.txt", true, true);
            m_states.SourceSequence.Clear();
            m_states.AnalyzerSequence.Clear();
            m_service.ImportSequenceFromFileByScpi("list.txt", true, false);

            Assert.Equal(new[] { "1 GHz -10 dBm" }, m_states.SourceSequence);
            Assert.Empty(m_states.AnalyzerSequence);
            // Sequences need .txt: the direct .csv export fails with that message, and so does the
            // dialog form answered with a .csv path.
            Assert.False(m_service.DoExportSequenceToFile(File("list.csv"), true, true));
            Assert.Equal("Sequences must have the extension .txt", Messages(true).Last().Message);
            m_dialogs.Answer = File("dialog.csv");
            Assert.False(m_service.ExportSequenceToFile(true, true));
        }

        [Fact]
        public void TheDialogFormsSaveAndRecallWhatTheDialogNames()
        {
            m_dialogs.Answer = File("dialog.state");
            // A dialog save records the path as the application's last state path, and in
            // SavedInfo without a suffix.
            Assert.True(m_service.SaveStateToFile(true));
            IApplication application = (IApplication)InstrumentServiceProvider.GetService<IApplicationContainer>().CurrentApplication;
            Assert.Equal(File("dialog.state"), application.LastStatePath);
            Assert.Equal(File("dialog.state"), m_states.SavedInfo[DataContainerType.State]);
            // A second dialog save opens with the prefix taken from the last file name and with
            // that file's folder as the initial directory.
            m_service.SaveStateToFile(true);
            Assert.Equal("dialog", m_dialogs.Prefix);
            Assert.Equal(m_folder, m_dialogs.InitialDirectory);

            m_states.Settings["Center"] = "2 GHz";
            Assert.True(m_service.RecallStateFromFile(true));
            Assert.Equal("1.5 GHz", m_states.Settings["Center"]);

            m_states.Traces[1] = new[] { 1.0, 2 };
            m_dialogs.Answer = File("dialog.csv");
            Assert.True(m_service.ExportDataToFile(DataContainerType.TraceData, 1));
            // Waits for the exported file to appear before importing it into trace 3. SavedInfo
            // then holds the path with the #1 suffix.
            WaitFor(File("dialog.csv"));
            Assert.True(m_service.ImportDataFromFile(DataContainerType.TraceData, 3));
            Assert.Equal(new[] { 1.0, 2 }, m_states.Traces[3]);
            Assert.Equal(File("dialog.csv") + "#1", m_states.SavedInfo[DataContainerType.TraceData]);
        }

        [Fact]
        public void AWaveformSequenceAndPresetFilesGoThroughTheHost()
        {
            m_states.SourceSequence.Add("wave1");
            m_dialogs.Answer = File("earlier.state");
            m_service.SaveStateToFile(true);
            m_dialogs.Answer = File("wave");
            // Writes the source sequence, one entry per line, to wave.seq in the folder.
            Assert.True(m_service.SaveWaveformSequence(m_folder, "wave"));
            Assert.Equal(new[] { "wave1" }, System.IO.File.ReadAllLines(File("wave.seq")));

            System.IO.File.WriteAllLines(File("preset.mask"), new[] { "Mask=On" });
            // Each Name=Value line of the preset file is applied to the state holder as a setting.
            // The EVM setup file, read through the dialog, is applied the same way.
            Assert.True(m_service.DoRecallPresetMaskFile(File("preset.mask")));
            Assert.Equal("On", m_states.Settings["Mask"]);
            System.IO.File.WriteAllLines(File("setup.evms"), new[] { "Evm=Off" });
            m_dialogs.Answer = File("setup.evms");
            Assert.True(m_service.RecallEVMSetupFile("evm"));
            Assert.Equal("Off", m_states.Settings["Evm"]);
        }

        [Fact]
        public void AWrongExtensionPostsItsSaveRecallError()
        {
            string state = File("setup.txt");
            string trace = File("trace.state");
            string data = File("data.txt");

            // The first boolean picks the kind: true needs .state and false needs .trace, as the
            // messages show. Data exports need .csv. The dialog form with a .txt answer fails as
            // well, and the first error carries SaveRecallBadFile.
            Assert.False(m_service.DoSaveStateToFile(ref state, true, true));
            Assert.False(m_service.DoSaveStateToFile(ref trace, false, true));
            Assert.False(m_service.DoExportDataToFile(ref data, DataContainerType.TraceData, 1));
            m_dialogs.Answer = state;
            Assert.False(m_service.SaveStateToFile(true));

            MessageOrStatusItem[] errors = Messages(true);
            Assert.Equal((int)ScpiStatusNumber.SaveRecallBadFile, errors[0].Id);
            Assert.Equal("State files must have the extension .state", errors[0].Message);
            Assert.Equal("Trace files must have the extension .trace", errors[1].Message);
            Assert.Equal("Data files must have the extension .csv", errors[2].Message);
        }

        [Fact]
        public void PathHelpersGiveTheRightNames()
        {
            System.IO.File.WriteAllText(File("Screen_0007.png"), "");
            System.IO.File.WriteAllText(File("abc.png"), "");

            // An existing Screen_0007 gives the next number, Screen_0008. An existing name with no
            // number gains _0000, and a free name comes back unchanged.
            Assert.Equal(File("Screen_0008.png"), m_service.GetUniqueFilePath(File("Screen_0007.png")));
            Assert.Equal(File("abc_0000.png"), m_service.GetUniqueFilePath(File("abc.png")));
            Assert.Equal(File("new.png"), m_service.GetUniqueFilePath(File("new.png")));
            // The prefix drops only an underscore and the digits after it. The suffix parses those
            // digits and is 0 when they are not digits.
            Assert.Equal("Screen", SaveRecallServiceBase.GetFilePrefix("Screen_0007.png"));
            Assert.Equal("Screen0007", SaveRecallServiceBase.GetFilePrefix("Screen0007.png"));
            Assert.Equal(7, SaveRecallServiceBase.GetFileSuffix("Screen_0007.png"));
            Assert.Equal(0, SaveRecallServiceBase.GetFileSuffix("Screen_abcd.png"));
            // Trace data takes .trace and screens take .png, while a mixer table keeps the
            // extension it has.
            Assert.Equal("a/b.trace", m_service.ChangeExtension("a/b.state", DataContainerType.TraceData));
            Assert.Equal("a/b.png", m_service.ChangeExtension("a/b.jpg", DataContainerType.Screen));
            Assert.Equal("a/b.jpg", m_service.ChangeExtension("a/b.jpg", DataContainerType.MixerTable));
            // The default state folder sits under the root set in the constructor.
            Assert.Equal(Path.Combine(m_folder, "SignalAnalyzer", "SA", "state"), m_service.StateDefaultDirectory);
        }

        [Fact]
        public void TraceIndexesConvertBothWays()
        {
            // The flag marks a zero-based index, so 3 without it and 2 with it both give w3.
            Assert.Equal(TraceWAll.w3, SaveRecallServiceBase.TraceIndexToTraceWAll(3));
            Assert.Equal(TraceWAll.w3, SaveRecallServiceBase.TraceIndexToTraceWAll(2, true));
            Assert.Equal(TraceWAll.track, SaveRecallServiceBase.TraceIndexToTraceWAll(int.MaxValue));
            Assert.Equal(TraceWAll.none, SaveRecallServiceBase.TraceIndexToTraceWAll(int.MinValue));
            Assert.Equal(12, SaveRecallServiceBase.TraceWAllToTraceIndex(TraceWAll.math2));
            Assert.Equal(9, SaveRecallServiceBase.TraceWAllToTraceIndex(TraceWAll.fast, true));
            Assert.Equal(TraceWOAll.min, SaveRecallServiceBase.TraceIndexToTraceWOAll(8));
            Assert.Equal(TraceWOAll.none, SaveRecallServiceBase.TraceIndexToTraceWOAll(int.MinValue));
            Assert.Equal(0, SaveRecallServiceBase.TraceWOAllToTraceIndex(TraceWOAll.w1, true));

            // int.MaxValue and int.MinValue map to track and none and back again, in the
            // zero-based form as well.
            Assert.Equal(TraceWAll.track, SaveRecallServiceBase.TraceIndexToTraceWAll(int.MaxValue, true));
            Assert.Equal(TraceWAll.none, SaveRecallServiceBase.TraceIndexToTraceWAll(int.MinValue, true));
            Assert.Equal(int.MaxValue, SaveRecallServiceBase.TraceWAllToTraceIndex(TraceWAll.track, true));
            Assert.Equal(int.MinValue, SaveRecallServiceBase.TraceWAllToTraceIndex(TraceWAll.none, true));
            Assert.Equal(TraceWOAll.none, SaveRecallServiceBase.TraceIndexToTraceWOAll(int.MinValue, true));
            Assert.Equal(int.MinValue, SaveRecallServiceBase.TraceWOAllToTraceIndex(TraceWOAll.none, true));
        }
    }
}
