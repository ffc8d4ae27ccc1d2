using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Globalization;
using Agilent.SA.Application;
using Agilent.SA.Diagnostic;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using System.Threading.Tasks;

namespace Xsa.Presentation
{
	
	public class SaveRecallServiceBase : ISaveRecallService, IDisposable
	{
		#region Local proprietary event classes and delegates

		#region Internal Delegates

		internal delegate void FileSaveDelegate<TArgs>(object sender, TArgs args) where TArgs : FileSaveBaseEventArgs;
		internal delegate void RegisterSaveDelegate(object sender, RegisterSaveEventArgs args);
		#endregion

		#region Worker ... Base Class

		// Base class of the class of objects that do the actual work asynchronously
		internal abstract class WorkBase
		{
			protected IStateManager _ism;


			protected WorkBase(IStateManager ism)
			{
				_ism = ism;
			}
		}
		#endregion

		#region FileSaveWorkBase... <--- StateFileSaveWork, ImageFileSaveWork, DataFileSaveWork, ScreenConfigFileSaveWork

		// Base class of the file save work classes
		internal abstract class FileSaveWorkBase<TData, TArgs>
			: WorkBase
			where TData : FileSaveDataBase
			where TArgs : FileSaveBaseEventArgs
		{
			// Event handler of subclasses to complete the operation - Step 3:
			protected FileSaveDelegate<TArgs> m_handler;

			// Data to save - Step 1:
			protected TData m_data;

			// Subclasse must override this function - Step 2:
			protected abstract bool DoSave();

			/// <summary>
			/// A new worker is built for each save. It keeps the handler value passed in at that
			/// moment, not the event itself.
			/// </summary>
			public FileSaveWorkBase(IStateManager ism, FileSaveDelegate<TArgs> onCompleteHandler)
				: base(ism)
			{
				m_handler = onCompleteHandler;
			}

			/// <summary>
			/// Runs one save on the calling thread; the asynchronous callers run this inside a
			/// Task. Returns DoSave's result, or false when it throws.
			/// </summary>
			public virtual bool Save(TData data)
			{
				bool ret;
				// The lock object is static, so every file save and register save from any
				// instance runs one at a time. The completion handler is fired inside the lock, so
				// the next queued save cannot start until the previous one's advisories and error
				// handling have finished.
				lock (_syncFile)
				{
					Exception ex = null;
					try
					{
						// Set inside the lock because CreateEventArgs reads it afterwards to build
						// the completion arguments.
						m_data = data;
						// Steps 2 - 3:
						ret = DoSave();
					}
					catch (Exception e)
					{
						// An exception from DoSave becomes a false result. The exception itself
						// reaches only the completion handler through the event args, never the
						// caller.
						ret = false;
						ex = e;
					}
					// Step 4:
					FireCompleteEvent(ex, ret);
				}
				return ret;
			}

			// Subclass can override this function
			protected abstract TArgs CreateEventArgs(Exception e, bool succeeded);

			/// <summary>
			/// Exceptions thrown by the completion handler are logged and swallowed, so Save's
			/// return value reflects only the save itself.
			/// </summary>
			private void FireCompleteEvent(Exception e, bool succeeded)
			{
				TArgs args = CreateEventArgs(e, succeeded);
				try
				{
					if (m_handler != null)
						m_handler(this, args);
				}
				catch (Exception ex)
				{
					MessageLogger.Instance.PublishException(string.Format(
						"{0} firing {1}('{2}')", ex.GetType().Name, typeof(TArgs).Name, args), ex);
				}
			}

		}
		#endregion FileSaveWorkBase

		#region FileSaveDataBase <--- StateFileSaveData, ImageFileSaveData, DataFileSaveData, ScreenConfigFileSaveData

		// The base class of file save data class
		internal abstract class FileSaveDataBase
		{
			private string m_filename;

			protected FileSaveDataBase(string filename)
			{
				m_filename = filename;
			}

			public string Filename
			{
				get { return m_filename; }
				set { m_filename = value; }
			}

			public override string ToString()
			{
				return m_filename;
			}
		}

		#endregion

		#region FileSaveBaseEventArgs <--- *SaveEventrArgs

		// The base class of file save operation completion event arguments
		internal abstract class FileSaveBaseEventArgs : EventArgs
		{
			private string m_filename;
			private Exception m_exception;
			private bool m_succeeded;

			protected FileSaveBaseEventArgs(Exception e, string filename, bool succeeded)
			{
				m_exception = e;
				m_filename = filename;
				m_succeeded = succeeded;
			}

			public string Filename
			{
				get { return m_filename; }
				set { m_filename = value; }
			}

			public Exception Exception
			{
				get { return m_exception; }
				set { m_exception = value; }
			}

			public bool Succeeded
			{
				get { return m_succeeded; }
				set { m_succeeded = value; }
			}

			public override string ToString()
			{
				// Gives, for example, "Failed: C:\x.state; IOException - <message>", or no
				// exception part when there is none.
				if (m_exception == null)
					return string.Format("{0}: {1}", 
						m_succeeded ? "Succeeded" : "Failed", 
						m_filename);
				else
					return string.Format("{0}: {1}; {2} - {3}", 
						m_succeeded ? "Succeeded" : "Failed", 
						m_filename, 
						m_exception.GetType().Name, 
						m_exception.Message);
			}
		}
		#endregion

		#region StateFile saving data, EventArgs and delegate classes

		// Saving to state file work
		internal class StateFileSaveWork
			: FileSaveWorkBase<StateFileSaveData, StateFileSaveEventArgs>
		{
			public StateFileSaveWork(IStateManager ism, FileSaveDelegate<StateFileSaveEventArgs> eh)
				: base(ism, eh)
			{
			}

			/// <summary>
			/// The cast is inside Save's try. A state manager without ISaveRecall therefore ends as
			/// a failed save with an InvalidCastException in the args.
			/// </summary>
			protected override bool DoSave()
			{
				return ((ISaveRecall)_ism).SaveState(m_data.Filename, FileType.BinaryIo);
			}

			protected override StateFileSaveEventArgs CreateEventArgs(Exception e, bool succeeded)
			{
				return new StateFileSaveEventArgs(e, m_data.Filename, succeeded);
			}
		}

		// Save to state file data
		internal class StateFileSaveData
			: FileSaveDataBase
		{
			public StateFileSaveData(string filename)
				: base(filename)
			{
			}
		}

		// Save to state file operation completion event arguments
		internal class StateFileSaveEventArgs
			: FileSaveBaseEventArgs
		{
			public StateFileSaveEventArgs(Exception e, string filename, bool succeeded)
				: base(e, filename, succeeded)
			{
			}
		}
		#endregion

		#region Save to register worker, data and args classes, and delegate

		// Save to register work, worker class
		internal class RegisterSaveWork
			: WorkBase
		{
			protected RegisterSaveDelegate m_handler;
			protected RegisterSaveData m_data;

			public RegisterSaveWork(IStateManager ism, RegisterSaveDelegate eh)
				: base(ism)
			{
				m_handler = eh;
			}

			/// <summary>
			/// Takes object so it matches WaitCallback for ThreadPool.QueueUserWorkItem in
			/// DoSaveStateToRegister. The data is expected to be a RegisterSaveData.
			/// </summary>
			public virtual void Save(object data)
			{
				lock (_syncFile)
				{
					RegisterSaveEventArgs args;
					bool ret;
					try
					{
						// Step 1:
						m_data = data as RegisterSaveData;

						// Step 2:
						ret = ((ISaveRecall)_ism).SaveState(m_data.Register, m_data.Suffix);
					}
					catch (Exception e)
					{
						// On failure the handler gets the exception with succeeded set to false,
						// and the method returns here so the handler is not called a second time
						// below.
						args = new RegisterSaveEventArgs(e, m_data.Register, false, m_data.Suffix);
						if (m_handler != null)
							m_handler(this, args);
						return;
					}

					// Step 3: fire the event
					args = new RegisterSaveEventArgs(null, m_data.Register, ret, m_data.Suffix);
					// Unlike FileSaveWorkBase, an exception thrown by the handler here is not
					// caught and leaves Save.
					if (m_handler != null)
						m_handler(this, args);
				}
			}
		}

		// The class of data of save to the register work
		internal class RegisterSaveData
		{
			private int m_register;
			private string m_suffix;

			public RegisterSaveData(int register, string suffix)
			{
				m_register = register;
				m_suffix = suffix;
			}

			public int Register
			{
				get { return m_register; }
				set { m_register = value; }
			}

			public string Suffix
			{
				get { return m_suffix; }
				set { m_suffix = value; }
			}

			public override string ToString()
			{
				// Gives, for example, "3, .state".
				return string.Format("{0}, {1}", m_register, m_suffix);
			}
		}

		// The class of register save operation completion event arguments
		internal class RegisterSaveEventArgs : EventArgs
		{
			private int m_register;
			private Exception m_exception;
			private bool m_succeeded;
			private string m_suffix;

			public RegisterSaveEventArgs(Exception e, int register, bool succeeded, string suffix)
			{
				m_exception = e;
				m_register = register;
				m_succeeded = succeeded;
				m_suffix = suffix;
			}

			public int Register
			{
				get { return m_register; }
				set { m_register = value; }
			}

			public Exception Exception
			{
				get { return m_exception; }
				set { m_exception = value; }
			}

			public bool Succeeded
			{
				get { return m_succeeded; }
				set { m_succeeded = value; }
			}

			public string Suffix
			{
				get { return m_suffix; }
				set { m_suffix = value; }
			}

			public override string ToString()
			{
				if (m_exception == null)
					return string.Format("{0}: {1}, {2}",
						m_succeeded ? "Succeeded" : "Failed",
						m_register,
						m_suffix);
				else
					return string.Format("{0}: {1}, {2}; {3} - {4}",
						m_succeeded ? "Succeeded" : "Failed",
						m_register,
						m_suffix,
						m_exception.GetType().Name,
						m_exception.Message);
			}
		}
		#endregion

		#region ImageFile saving work and data classes

		// Save to image file save work
		internal class ImageFileSaveWork
			: FileSaveWorkBase<ImageFileSaveData, ImageFileSaveEventArgs>
		{
			public ImageFileSaveWork(IStateManager ism, FileSaveDelegate<ImageFileSaveEventArgs> eh)
				: base(ism, eh)
			{
				m_handler = eh;
			}

			protected override bool DoSave()
			{
				return ((ISaveRecall)_ism).SaveScreenImage(m_data.Filename);
			}

			protected override ImageFileSaveEventArgs CreateEventArgs(Exception e, bool succeeded)
			{
				return new ImageFileSaveEventArgs(e, m_data.Filename, succeeded, m_data.NotifyUI);
			}
		}

		// Save to image file data
		internal class ImageFileSaveData
			: FileSaveDataBase
		{
			private bool m_notifyUI;

			public ImageFileSaveData(string filename, bool notifyUI)
				: base(filename)
			{
				m_notifyUI = notifyUI;
			}

			public bool NotifyUI
			{
				get { return m_notifyUI; }
				set { m_notifyUI = value; }
			}

			public override string ToString()
			{
				return base.ToString() + string.Format("; Notify UI: {0}", m_notifyUI ? "Y" : "N");
			}
		}

		// Save to image file operation completion event arguments
		internal class ImageFileSaveEventArgs
			: FileSaveBaseEventArgs
		{
			private bool m_notifyUI;

			public ImageFileSaveEventArgs(Exception e, string filename, bool succeeded, bool notifyUI)
				: base(e, filename, succeeded)
			{
				m_notifyUI = notifyUI;
			}

			public bool NotifyUI
			{
				get { return m_notifyUI; }
				set { m_notifyUI = value; }
			}

			public override string ToString()
			{
				return base.ToString() + string.Format("; Notify UI: {0}", m_notifyUI ? "Y" : "N");
			}
		}
		#endregion

		#region Save to data file worker, data and args classes

		// Save to data file work
		internal class DataFileSaveWork
			: FileSaveWorkBase<DataFileSaveData, DataFileSaveEventArgs>
		{

			public DataFileSaveWork(IStateManager ism, FileSaveDelegate<DataFileSaveEventArgs> eh)
				: base(ism, eh)
			{
			}

			protected override bool DoSave()
			{
				bool ret = false;
				CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
				try
				{
					// Culture is per thread. When the export runs asynchronously, DoSave runs on a
					// different thread from DoExportDataToFile, and that method's culture switch
					// does not reach it. So en-US is set again here and restored in finally.
					System.Threading.Thread.CurrentThread.CurrentCulture = EnglishUS;
					ret = ((ISaveRecall)_ism).ExportData(m_data.Filename, m_data.DataType, m_data.Index);
				}
				finally
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
				}
				return ret;
			}

			protected override DataFileSaveEventArgs CreateEventArgs(Exception e, bool succeeded)
			{
				return new DataFileSaveEventArgs(e, m_data.DataType, m_data.Filename, m_data.Index, succeeded);
			}
		}

		// Save to data file data
		internal class DataFileSaveData
			: FileSaveDataBase
		{
			private DataContainerType m_dataType;
			private int m_index;

			public DataFileSaveData(DataContainerType dataType, string filename, int index)
				: base(filename)
			{
				m_dataType = dataType;
				m_index = index;
			}

			public DataContainerType DataType
			{
				get { return m_dataType; }
				set { m_dataType = value; }
			}

			public int Index
			{
				get { return m_index; }
				set { m_index = value; }
			}


			public override string ToString()
			{
				return string.Format("Type={0}, Index={1}, File={2}", m_dataType, m_index, Filename);
			}
		}

		// Save to data file operation completion event arguments
		internal class DataFileSaveEventArgs
			: FileSaveBaseEventArgs
		{
			private DataContainerType m_dataType;
			private int m_index;

			public DataFileSaveEventArgs(Exception e, DataContainerType dataType, string filename, int index, bool succeeded)
				: base(e, filename, succeeded)
			{
				m_dataType = dataType;
				m_index = index;
			}

			public DataContainerType DataType
			{
				get { return m_dataType; }
				set { m_dataType = value; }
			}

			public int Index
			{
				get { return m_index; }
				set { m_index = value; }
			}

			public override string ToString()
			{
				return base.ToString() + string.Format("; Type={0}; Index={1}", m_dataType, m_index);
			}
		}

		#endregion

		// Save to screen configuration file work
		internal class ScreenConfigFileSaveWork
			: FileSaveWorkBase<ScreenConfigFileSaveData, ScreenConfigFileSaveEventArgs>
		{
			/// <summary>
			/// No state manager is passed; this save goes only through the virtual view manager.
			/// </summary>
			public ScreenConfigFileSaveWork(FileSaveDelegate<ScreenConfigFileSaveEventArgs> eh)
				: base(null, eh)
			{
			}

			protected override bool DoSave()
			{
				bool ret = false;

				FileStream stream = null;
				try
				{
					string directory = Path.GetDirectoryName(m_data.Filename);
					if (!Directory.Exists(directory))
						Directory.CreateDirectory(directory);

					// FileMode.Create truncates an existing file, and the file exists from this
					// point on. When no view manager is found below, the file is left empty and
					// the save returns false.
					stream = new FileStream(m_data.Filename, FileMode.Create, FileAccess.Write);

					IVirtualViewManagerSaveRecall vvm =
						InstrumentServiceProvider.GetService(typeof(IVirtualViewManager)) as IVirtualViewManagerSaveRecall;
				    if (vvm != null)
				    {
					    Hashtable table = vvm.SaveState();
					    BinaryFormatter serializer = new BinaryFormatter();
					    serializer.Serialize(stream, table);
					    ret = true;
				    }
				}
				finally
				{
					if (stream != null)
						stream.Close();
				}
				return ret;
			}

			protected override ScreenConfigFileSaveEventArgs CreateEventArgs(Exception e, bool succeeded)
			{
				return new ScreenConfigFileSaveEventArgs(e, m_data.Filename, succeeded);
			}
		}

		// Lets a recalled screen configuration file hold only what the view manager saves: tables,
		// strings, plain values, enums and the view manager's own types.
		internal class ScreenConfigBinder
			: SerializationBinder
		{
			private Assembly m_views;

			public ScreenConfigBinder(Assembly views)
			{
				m_views = views;
			}

			/// <summary>
			/// Resolves each serialized type by its assembly-qualified name. Arrays are judged by
			/// their element type, so string[] or an array of a view-manager type passes. A type
			/// that does not resolve, or any other type, throws SerializationException, which ends
			/// the whole Deserialize call.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				Type element = type != null && type.IsArray ? type.GetElementType() : type;
				if (element != null && (element == typeof(Hashtable) || element == typeof(string) || element.IsPrimitive || element.IsEnum || element.Assembly == m_views))
					return type;
				throw new SerializationException("Unexpected type in a screen configuration file: " + typeName);
			}
		}

		// Save to screen configuration file data
		internal class ScreenConfigFileSaveData
			: FileSaveDataBase
		{
			public ScreenConfigFileSaveData(string filename)
				: base(filename)
			{
			}
		}

		// Save to screen configuration file operation completion event arguments
		internal class ScreenConfigFileSaveEventArgs
			: FileSaveBaseEventArgs
		{
			public ScreenConfigFileSaveEventArgs(Exception e, string filename, bool succeeded)
				: base(e, filename, succeeded)
			{
			}
		}

		#endregion

		#region Constants

		protected const string FOLDER_NAME_FOR_SCREEN = "screen";
		protected const string EXTENSION_FOR_STATE = "state";
		protected const string EXTENSION_FOR_TRACE = "trace";
		protected const string DEFAULT_EXTENSION_FOR_SCREEN = "png";
		/// <summary>
		/// Returned as is by ValidExtensionsForScreen, so it follows the same lowercase, no-dot
		/// rule.
		/// </summary>
		private static readonly string[] DefaultValidExtensionsForScreen = new string[] { DEFAULT_EXTENSION_FOR_SCREEN };
		protected const string EXTENSION_FOR_SEQUENCE = "txt";
		/// <summary>
		/// The screen configuration extension and the screen folder name are both "screen", so
		/// changing FOLDER_NAME_FOR_SCREEN changes both.
		/// </summary>
		protected const string EXTENSION_FOR_SCREEN_CONFIG = FOLDER_NAME_FOR_SCREEN;
		protected const string SPREADSHEET_FOR_SEQUENCE = "Sequence";
        protected const string SPREADSHEET_FOR_WAVEFORM_SEQUENCE = "WfmSequence";
		protected const string ScreenPlusStateInfoPrefix = "ScreenConfig";
		#endregion Constants

		protected const string FOLDER_NAME_FOR_DATA = "data";
		protected const string FOLDER_NAME_FOR_CORRCTION = "amplitudeCorrection";

		#region Private member variables

		/// <summary>
		/// Set as the thread culture around exports and imports, so numbers in data files are
		/// written and parsed with en-US formatting whatever the UI culture.
		/// </summary>
		protected static readonly CultureInfo EnglishUS = new CultureInfo("en-US");

		#region Member

		protected IApplicationContainer _iac;
		protected IStateManager _ism;
		protected IMessageService _messageService;
		protected ISAResourceManager _saResourceManager;
		/// <summary>
		/// Static, so it is shared by all instances and all worker kinds, register saves included.
		/// </summary>
		protected static object _syncFile = new object();
		private readonly string TEMP_SCREEN_IMAGE_FILE_PATH;

		protected bool _forceSaveDialogDisplay;

		#endregion // Member

		#region References

		#region xSA Communication Processing Class

		protected ISavePresentation _savePresentation;
		protected IRecallPresentation _recallPresentation;

		#endregion

		#endregion // REFERENCES

		#endregion Private members

		#region Constructor/Destructor

		public SaveRecallServiceBase(ISavePresentation saveUi, IRecallPresentation recallUi)
		{
			// Every instance uses this same fixed name in the temp folder.
			// ShowSaveScreenImageToFileDialog writes it before the dialog opens, and
			// DoCopyScreenImageFileFromTempToFile copies from it afterwards.
			TEMP_SCREEN_IMAGE_FILE_PATH = Path.GetTempPath() + Path.DirectorySeparatorChar + "Example.SA.xSA.ScreenImageTempFile.png";

			_savePresentation = saveUi;
			_recallPresentation = recallUi;

			_iac = InstrumentServiceProvider.GetService<IApplicationContainer>();
			_ism = InstrumentServiceProvider.GetService<IStateManager>();

			ISAResourceManagerFactory sarm = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			_saResourceManager = sarm.GetResourceManager("BaseInstrument");
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// The workers copy the event's delegate when they are created, so handlers must be
			// attached before any save starts. These handlers run after every save, on whichever
			// thread ran it.
			_saveStateFileEvent += OnCompleteSaveStateFile;
			_saveRegisterEvent += OnCompleteSaveRegister;
			_saveImageFileEvent += OnCompleteSaveImageFile;
			_saveScreenConfigEvent += OnCompleteSaveScreenConfigFile;
			_saveDataFileEvent += OnCompleteSaveDataFile;
		}

		/// <summary>
		/// Dispose(bool) does nothing in this class. The finalizer only gives subclasses the usual
		/// call with disposing set to false.
		/// </summary>
		~SaveRecallServiceBase()
		{
			Dispose(false);
		}
		#endregion

		#region Protected properties

		private event FileSaveDelegate<StateFileSaveEventArgs> _saveStateFileEvent;
		private event RegisterSaveDelegate _saveRegisterEvent;
		private event FileSaveDelegate<ImageFileSaveEventArgs> _saveImageFileEvent;
		private event FileSaveDelegate<ScreenConfigFileSaveEventArgs> _saveScreenConfigEvent;
		private event FileSaveDelegate<DataFileSaveEventArgs> _saveDataFileEvent;

		protected bool IsDataInputCorrection(Agilent.SA.Serialize.DataContainerType containerType)
		{
			return (containerType == Agilent.SA.Serialize.DataContainerType.DataInputCorrection);
		}
		#endregion

		#region ISaveRecallService Functions

		public DateTime GetRegisterSavedDateTime(int register, string suffix)
		{
			string filePath = GetRegisterFullPath(register, suffix);

			// DateTime.MinValue stands for a register that has never been saved. Otherwise the
			// value is the file's local last-write time.
			if (File.Exists(filePath))
				return File.GetLastWriteTime(filePath);
			else
				return DateTime.MinValue;
		}

		// Returns the mode directory that contains the specified app component's scpi name.
		protected string GetModeDirectory(IApplicationInfo appInfo)
		{		
			// The layout is <personal folder>/<application SCPI name>, and all the per-mode
			// folders hang below it.
			string directory = SaveRecallHelper.GetPersonalFolder(); ;
			return Path.Combine(directory, appInfo.ScpiName);
		}

		// The mode directory that contains the current app component.
		protected string ModeDirectory
		{
			get
			{
				return GetModeDirectory(_iac.CurrentApplicationInfo);
			}
		}

		// Returns the mode directory that appInfo's state should be saved to/recalled from
		public string GetStateDefaultDirectory(IApplicationInfo appInfo)
		{
			return Path.Combine(GetModeDirectory(appInfo), SaveRecallHelper.FolderNameForState);
		}

		/// <summary>
		/// Not per mode: every application shares this folder, unlike the state and screen image
		/// folders.
		/// </summary>
		public string GetScreenConfigDefaultDirectory()
		{

			string directory = SaveRecallHelper.GetPersonalFolder();

			return Path.Combine(directory, SaveRecallHelper.FolderNameForScreenConfig);		
		}

		public string StateDefaultDirectory
		{
			get
			{
				return GetStateDefaultDirectory(_iac.CurrentApplicationInfo);
			}
		}
		

		public string SequenceDefaultDirectory
		{
			get
			{
				
				string directory = SaveRecallHelper.GetPersonalFolder();
				
				return Path.Combine(directory, SaveRecallHelper.FolderNameForSequence); 
			}
		}

		public string WaveformSequenceDefaultDirectory
		{
			get
			{
				// Uses the user's Personal special folder directly, while the other defaults here
				// go through SaveRecallHelper.GetPersonalFolder.
				string directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString();

				return Path.Combine(directory, SaveRecallHelper.FolderNameForWaveformSequence);
			}
		}

		public string AmpCorDefaultDirectory
		{
			get
			{
				string directory = SaveRecallHelper.GetPersonalFolder();

				return Path.Combine(directory, FOLDER_NAME_FOR_CORRCTION);
			}
		}

		// Returns the mode specific data directory.
		public string GetDataDirectory(IApplicationInfo appInfo, string foldername)
		{
			// Gives <mode directory>/data/<foldername>.
			return Path.Combine(Path.Combine(GetModeDirectory(appInfo), FOLDER_NAME_FOR_DATA), foldername);
		}

		// Returns the mode specific data directory, for the current application.
		public string GetDataDirectory(string foldername)
		{
			return GetDataDirectory(_iac.CurrentApplicationInfo, foldername);
		}

		// Returns the mode screen image file directory for the specified application.
		public string GetScreenDefaultDirectory(IApplicationInfo appInfo)
		{
			return Path.Combine(GetModeDirectory(appInfo), FOLDER_NAME_FOR_SCREEN);
		}

		// The mode-specific screen image file directory for the application.
		public string ScreenDefaultDirectory
		{
			get
			{
				return GetScreenDefaultDirectory(_iac.CurrentApplicationInfo);
			}
		}

		public string ScreenConfigDefaultDirectory
		{
			get
			{
				return GetScreenConfigDefaultDirectory();
			}
		}
		

		// Returns the default directory for a datacontainertype.
		public string GetDataDefaultDirectory(DataContainerType dataType,
            IApplicationInfo appInfo = null)
        {
			// A null appInfo means the current application. The serializer's own folder wins; when
			// there is no serializer for this type, the mode's data folder is used.
			if (appInfo == null)
				appInfo = _iac.CurrentApplicationInfo;
			IDataSerializer ids = _ism.FindDataSerializer(dataType, appInfo);
			if (ids != null)
				return ids.FolderDirectory;
			else return Path.Combine(GetModeDirectory(appInfo), FOLDER_NAME_FOR_DATA);
		}
		
		public string GetSelectedFileName
		{

			get
			{

				return _recallPresentation.FileName;
			}
		}

		#endregion

		#region Common System Functions

		// Return the "system" directory where register states are saved to/recalled from.
		public static string SystemDirectory
		{
			// Reading this property creates the folder when it is missing, so GetRegisterFullPath
			// and GetRegisterSavedDateTime create it too.
			get
			{
				string directory = SaveRecallHelper.GetPersonalFolder();
				string systemDirectory = Path.Combine(directory, "system");
                if (!Directory.Exists(systemDirectory))
                    Directory.CreateDirectory(systemDirectory);
                return systemDirectory;				
			}
		}

		// Returns the actual saved-to/recalled-from path for the specified register.
		public static string GetRegisterFullPath(int register, string suffix)
		{
			string filename = SerializeService.ConvertRegisterIndexToFileName(register, suffix);
			return Path.Combine(SystemDirectory, filename);
		}
		#endregion

		#region Private common functions
        /// <summary>
        /// Returns path unchanged when no file exists there; otherwise returns the first free name
        /// with a four-digit counter. The last four characters of the base name are read as the
        /// counter whether or not an underscore precedes them, so "Trace1234.png" leads to
        /// "Trace1235.png" and onwards. The search runs from the current number to 9999, then wraps
        /// from 0 up to it. When all 10000 are taken, or any step throws, an error is posted and
        /// null is returned.
        /// </summary>
        public string GetUniqueFilePath(string path)
        {
            try
            {
                // Path.GetFullPath throws on a malformed path, and the catch below turns that into
                // the invalid-file-name error. The value itself is not used.
                string fullPath = Path.GetFullPath(path);
                if (!File.Exists(path))
                {
                    return path;
                }
                string parentPath = Path.GetDirectoryName(path);
                string basefileName = Path.GetFileNameWithoutExtension(path);
                string extName = Path.GetExtension(path);
                // A base name of five characters or fewer, or one without a numeric tail, gets
                // "_0000" appended and is checked again. The new name is longer than five
                // characters and ends in digits, so the recursion goes at most one level deeper.
                // For example, "a.png" becomes "a_0000.png", then "a_0001.png" if that is taken.
                if (basefileName.Length <= 5)
                {
                    string uniqueFileName = basefileName + "_0000" + extName;
                    string addedNumPath = Path.Combine(parentPath, uniqueFileName);
                    return GetUniqueFilePath(addedNumPath);

                }
                string notNumberPart = basefileName.Substring(0, basefileName.Length - 4);
                string ending = basefileName.Substring(basefileName.Length - 4);
                int num = 0;
                if (!int.TryParse(ending, out num))
                {
                    string uniqueFileName = basefileName + "_0000" + extName;
                    string addedNumPath = Path.Combine(parentPath, uniqueFileName);
                    return GetUniqueFilePath(addedNumPath);
                }
                
                for (int i = num; i < 10000; i++)
                {
                    // {0:0000} pads to four digits; 7 gives "0007".
                    string uniqueFileName = notNumberPart + string.Format("{0:0000}", i) + extName;
                    string extPath = Path.Combine(parentPath, uniqueFileName);
                    if (!File.Exists(extPath))
                    {
                        return extPath;
                    }
                }
                for (int i = 0; i < num; i++)
                {
                    string uniqueFileName = notNumberPart + string.Format("{0:0000}", i) + extName;
                    string extPath = Path.Combine(parentPath, uniqueFileName);
                    if (!File.Exists(extPath))
                    {
                        return extPath;
                    }
                }
                _messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallNotAllowed, _saResourceManager.GetResourceManager("SaveRecall.NoFilenamesAvailable"), "SaveRecall.NoFilenamesAvailable");
                return null;
            }
            catch
            {
                _messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallNotAllowed, _saResourceManager.GetResourceManager("SaveRecall.InvalidFileName"), "SaveRecall.InvalidFileName");
                return null;
            }
        }
		/// <summary>
		/// get the core part( not a numeric tail, no extension name) of a filename without path.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>core part of a filename without path.</returns>

		public static string GetFilePrefix(string path)
        {
            string fullname = Path.GetFileNameWithoutExtension(path);
            if (fullname.Length > 5)
            {
                string numbercheck = fullname.Substring(fullname.Length - 5, 1);
                if (numbercheck != "_")
                {
                    return fullname;
                }
                string ending = fullname.Substring(fullname.Length - 4);
                int num = 0;
                if (int.TryParse(ending, out num))
                {
                    return fullname.Substring(0, fullname.Length - 5);
                }
                else
                {
                    return fullname;
                }
            }
            else
            {
                return fullname;
            }
        }
		/// <summary>
		/// get the number part of a filename without path and extension name
		/// </summary>
		/// <param name="path"></param>
		/// <returns>number tail of the file</returns>
		public static int GetFileSuffix(string path)
        {
            string fullname = Path.GetFileNameWithoutExtension(path);
            if (fullname.Length > 5)
            {
                string numbercheck = fullname.Substring(fullname.Length - 5, 1);
                if (numbercheck != "_")
                {
                    return 0;
                }
                string ending = fullname.Substring(fullname.Length - 4);
                int num = 0;
                if (int.TryParse(ending, out num))
                {
                    return num;
                }
                else
                {
                    return 0;
                }

            }
            else
            {
                return 0;
            }
        }
		/// <summary>
		/// Changes the extension of a path's file name so that it matches the specified data type's extension.
		/// </summary>
		/// <param name="path">
		/// The path (file name) to change the extension of.
		/// </param>
		/// <param name="dataType">
		/// The data type to change the extension to.
		/// </param>
		/// <returns>
		/// The updated path (file name), or the original path if no updating was needed (bad data type,
		/// no extension change needed, etc).
		/// </returns>
		public string ChangeExtension(string path, DataContainerType dataType)
		{
			// Only State, TraceData and Screen have an extension here; for any other type the path
			// comes back unchanged.
			string extension = string.Empty;

			// Determine what the file's extension should be for the data type to be saved.
			switch (dataType)
			{
				case DataContainerType.State:
					extension = EXTENSION_FOR_STATE;
					break;
				case DataContainerType.TraceData:
					extension = EXTENSION_FOR_TRACE;
					break;
				case DataContainerType.Screen:
					// A screen path keeps its own extension, in its original letter case, when
					// that extension is valid; otherwise it gets "png".
					if (IsValidScreenExtension(path))
					{
						extension = Path.GetExtension(path);
						if (extension.StartsWith("."))
							extension = extension.Substring(1);
					}
					else
					{
						extension = DEFAULT_EXTENSION_FOR_SCREEN;
					}
					break;
			}

			// Change the extension to match the data type.
			string finalPath;
			if (extension != string.Empty)
				finalPath = Path.ChangeExtension(path, extension);
			else
				finalPath = path;
			return finalPath;
		}

		/// <summary>
		/// Post error message according to exception information
		/// </summary>
		/// <param name="ex">exception that need to be error checked</param>
		private void ExamineException(Exception ex)
		{
			// Matching is on the exact runtime type, not on assignability. Any type not listed,
			// including subclasses of listed ones such as EndOfStreamException, falls to the last
			// branch with an empty execution error.
			Type externsionType = ex.GetType();

			if (externsionType == typeof(FileNotFoundException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallExecutionError, "");
			}
			else if (externsionType == typeof(DirectoryNotFoundException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallNotAllowed,
											_saResourceManager.GetResourceManager("SaveRecall.DirectoryNotFound"), "SaveRecall.DirectoryNotFound");
			}
			else if (externsionType == typeof(PathTooLongException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
											_saResourceManager.GetResourceManager("SaveRecall.NameTooLong"), "SaveRecall.NameTooLong");
			}
			else if (externsionType == typeof(IOException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallMediaProtected, "File locked by another user");
			}
			else if (externsionType == typeof(InvalidOperationException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallMachineSettingMismatch, ex.Message);
			}
			else if (externsionType == typeof(InvalidDataException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallInvalidFormat, ex.Message);
			}
			else if (externsionType == typeof(NotSupportedException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallInvalidFormat, ex.Message);
			}
			else if (externsionType == typeof(UnauthorizedAccessException))
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallMediaProtected, "Error accessing file location");
			}
			else
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallExecutionError, "");
			}
		}
		#endregion

		#region Trace related functions

		/// <summary>
		/// Translates an app-generic trace index into an xSA-specific TraceWAll value.
		/// </summary>
		/// <param name="traceIndex">
		/// The app-generic trace index to translate.  If zeroBased is false, valid trace indices for most apps
		/// range from 1 to 6, though min hold, max hold, average, fast and TraceMath are also in TRACe
		/// subsystem, which uses an integer.  A value of int.MaxValue can optionally be specified for the "all"
		/// trace, and a value of int.MinValue can optionally be specified as the "off/clear" trace.
		/// 
		/// If zeroBased is true, then trace indices can range from 0 to 5, plus the same MaxValue, MinValue, and
		/// special trace numbers noted in the non-zero case.
		/// </param>
		/// <param name="zeroBased">
		/// Indicates whether the trace indices specified in traceIndex are numbered starting from 0 (true) or 1 (false).
		/// </param>
		/// <returns></returns>
		public static TraceWAll TraceIndexToTraceWAll(int traceIndex, bool zeroBased = false)
		{
			// The two sentinels are not shifted. Incrementing int.MaxValue would wrap to
			// int.MinValue in the default unchecked context and turn "all" into "off". For
			// example, zero-based 0 becomes 1 and maps to w1, and zero-based 6 becomes 7 and maps
			// to max.
			if (zeroBased && traceIndex != int.MaxValue && traceIndex != int.MinValue)
			{
				traceIndex++;
			}
			if (traceIndex != int.MinValue)
			{
				switch (traceIndex)
				{
					case int.MaxValue:
						return TraceWAll.track;
				}
			}
			else
			{
				return TraceWAll.none;
			}
			switch (traceIndex)
			{
				case 1:
					return TraceWAll.w1;
				case 2:
					return TraceWAll.w2;
				case 3:
					return TraceWAll.w3;
				case 4:
					return TraceWAll.w4;
				case 5:
					return TraceWAll.w5;
				case 6:
					return TraceWAll.w6;
				case 7:
					return TraceWAll.max;
				case 8:
					return TraceWAll.min;
				case 9:
					return TraceWAll.average;
				case 10:
					return TraceWAll.fast;
				case 11:
					return TraceWAll.math1;
				case 12:
					return TraceWAll.math2;
				// Numbers outside 1 to 12 fall back to w1 rather than failing.
				default:
					return TraceWAll.w1;
			}
		}

		/// <summary>
		/// Translates an xSA-specific TraceWAll value into an app-generic trace index.
		/// </summary>
		/// <param name="trace">
		/// The xSA-specific TraceWAll trace number to translate.
		/// </param>
		/// <param name="zeroBased">
		/// Indicates whether the trace indices returned in the function result are numbered starting from 
		/// 0 (true) or 1 (false).
		/// </param>
		/// <returns>
		/// The app-generic trace index that corresponds to the specified TraceWAll value.  If zeroBased is false, then
		/// numbers starting with 1 and moving upward are used, with the following caveats regarding the "special"
		/// traces:
		///  - TraceWAll.track is converted to an int value of int.MaxValue
		///  - TraceWAll.none is converted to an int value of int.MinValue
		///  - The special traces (max, min, average, fast, and math1 and math2) have numbers 7 through 12 appended
		///    to the end of the range 1 to 6.
		/// 
		/// If zeroBased is true, then numbers starting with 0 are used instead, and the special traces occupy
		/// numbers 6 through 11 since there are only 6 standard traces numbered 0 through 5.
		/// </returns>
		public static int TraceWAllToTraceIndex(TraceWAll trace, bool zeroBased = false)
		{
			// This is the inverse of TraceIndexToTraceWAll: an index in 1 to 12, int.MaxValue or
			// int.MinValue converted there and back gives the same number. Unknown enum values
			// give 1, or 0 when zero-based.
			int traceIndex = 1;
			switch (trace)
			{
				case TraceWAll.w1:
					traceIndex = 1;
					break;
				case TraceWAll.w2:
					traceIndex = 2;
					break;
				case TraceWAll.w3:
					traceIndex = 3;
					break;
				case TraceWAll.w4:
					traceIndex = 4;
					break;
				case TraceWAll.w5:
					traceIndex = 5;
					break;
				case TraceWAll.w6:
					traceIndex = 6;
					break;
				case TraceWAll.max:
					traceIndex = 7;
					break;
				case TraceWAll.min:
					traceIndex = 8;
					break;
				case TraceWAll.average:
					traceIndex = 9;
					break;
				case TraceWAll.fast:
					traceIndex = 10;
					break;
				case TraceWAll.math1:
					traceIndex = 11;
					break;
				case TraceWAll.math2:
					traceIndex = 12;
					break;
				case TraceWAll.track:
					traceIndex = int.MaxValue;
					break;
				case TraceWAll.none:
					traceIndex = int.MinValue;
					break;
				default:
					traceIndex = 1;
					break;
			}
			if (zeroBased && traceIndex != int.MaxValue && traceIndex != int.MinValue)
			{
				traceIndex--;
			}
			return traceIndex;
		}

		/// <summary>
		/// Translates an app-generic trace index into an xSA-specific TraceWOAll value.
		/// </summary>
		/// <param name="traceIndex">
		/// The app-generic trace index to translate.  If zeroBased is false, valid trace indices for most apps
		/// range from 1 to 6, though min hold, max hold, average, fast and TraceMath are also in TRACe
		/// subsystem, which uses an integer.  A value of int.MinValue can optionally be specified as the
		/// "off/clear" trace.
		/// 
		/// If zeroBased is true, then trace indices can range from 0 to 5, plus the same MinValue and
		/// special trace numbers noted in the non-zero case.
		/// </param>
		/// <param name="zeroBased">
		/// Indicates whether the trace indices specified in traceIndex are numbered starting from 0 (true) or 1 (false).
		/// </param>
		/// <returns></returns>
		public static TraceWOAll TraceIndexToTraceWOAll(int traceIndex, bool zeroBased = false)
		{
			// TraceWOAll has no "all" member, so int.MaxValue is not shifted, matches no case and
			// comes back as w1.
			if (zeroBased && traceIndex != int.MaxValue && traceIndex != int.MinValue)
			{
				traceIndex++;
			}
			if (traceIndex != int.MinValue)
			{
				switch (traceIndex)
				{
					case 1:
						return TraceWOAll.w1;
					case 2:
						return TraceWOAll.w2;
					case 3:
						return TraceWOAll.w3;
					case 4:
						return TraceWOAll.w4;
					case 5:
						return TraceWOAll.w5;
					case 6:
						return TraceWOAll.w6;
					case 7:
						return TraceWOAll.max;
					case 8:
						return TraceWOAll.min;
					case 9:
						return TraceWOAll.average;
					case 10:
						return TraceWOAll.fast;
					case 11:
						return TraceWOAll.math1;
					case 12:
						return TraceWOAll.math2;
				}
			}
			else
			{
				return TraceWOAll.none;
			}
			return TraceWOAll.w1;
		}

		/// <summary>
		/// Translates an xSA-specific TraceWOAll value into an app-generic trace index.
		/// </summary>
		/// <param name="trace">
		/// The xSA-specific TraceWOAll trace number to translate.
		/// </param>
		/// <param name="zeroBased">
		/// Indicates whether the trace indices returned in the function result are numbered starting from 
		/// 0 (true) or 1 (false).
		/// </param>
		/// <returns>
		/// The app-generic trace index that corresponds to the specified TraceWOAll value.  If zeroBased is false, then
		/// numbers starting with 1 and moving upward are used, with the following caveats regarding the "special"
		/// traces:
		///  - TraceWOAll.none is converted to an int value of int.MinValue
		/// Additionally, the "track" concept does not exist in TraceWOAll, and thus there is no special value
		/// used to return it.
		/// - The special traces (max, min, average, fast, and math1 and math2) have numbers 7 through 12 appended
		///    to the end of the range 1 to 6.
		/// 
		/// If zeroBased is true, then numbers starting with 0 are used instead, and the special traces occupy
		/// numbers 6 through 11 since there are only 6 standard traces numbered 0 through 5.
		/// </returns>
		public static int TraceWOAllToTraceIndex(TraceWOAll trace, bool zeroBased = false)
		{
			int traceIndex = 1;
			switch (trace)
			{
				case TraceWOAll.w1:
					traceIndex = 1;
					break;
				case TraceWOAll.w2:
					traceIndex = 2;
					break;
				case TraceWOAll.w3:
					traceIndex = 3;
					break;
				case TraceWOAll.w4:
					traceIndex = 4;
					break;
				case TraceWOAll.w5:
					traceIndex = 5;
					break;
				case TraceWOAll.w6:
					traceIndex = 6;
					break;
				case TraceWOAll.max:
					traceIndex = 7;
					break;
				case TraceWOAll.min:
					traceIndex = 8;
					break;
				case TraceWOAll.average:
					traceIndex = 9;
					break;
				case TraceWOAll.fast:
					traceIndex = 10;
					break;
				case TraceWOAll.math1:
					traceIndex = 11;
					break;
				case TraceWOAll.math2:
					traceIndex = 12;
					break;
				case TraceWOAll.none:
					traceIndex = int.MinValue;
					break;
				default:
					traceIndex = 1;
					break;
			}
			if (zeroBased && traceIndex != int.MaxValue && traceIndex != int.MinValue)
			{
				traceIndex--;
			}
			return traceIndex;
		}
		#endregion

		#region State file save functions

		/// <summary>
		///     <para>Saves the current state to a file using the default methods.</para>
		///     <para>It returns the result of saving.</para>
		/// </summary>
		/// <param name="state"></param>
		/// <remarks>
		///     <para>This function calls ShowSaveStateToFileDialog function internally.</para>
		///     <para>If you want to customize state save file dialog, override ShowSaveStateToFileDialog function and replace it.</para>
		///     <para>Or override this function and implement save dialog base functions.</para>
		/// </remarks>
		public virtual bool SaveStateToFile(bool state)
		{
			string prefix;
			string directory;
			int auto_number;

			GetLastStateInfo(out prefix, out directory, out auto_number);

			return ShowSaveStateToFileDialog(state, prefix, directory, auto_number);
		}

		protected void GetLastStateInfo(out string prefix, out string directory, out int auto_number)
		{
			// With a previous state path, the dialog starts in that file's folder with its prefix
			// and the next file number. Otherwise it starts with "State", numbered from 0, in the
			// mode's state folder, which is created if missing. Sequence exports also write
			// LastStatePath, so they move this default too.
			IApplication app = _iac.CurrentApplication as IApplication;

			if (app != null && app.LastStatePath != null)
			{
				prefix = GetFilePrefix(app.LastStatePath);
				directory = Path.GetDirectoryName(app.LastStatePath);
				auto_number = DataSerializerBase.GetNextFileNumber(app.LastStatePath);
			}
			else
			{
				prefix = "State";
				auto_number = 0;
				directory = StateDefaultDirectory;

				if (!Directory.Exists(directory))
					Directory.CreateDirectory(directory);
			}
		}

		/// <summary>
		///     <para>Forcely displays state file save dialog at next showing.</para>
		///     <para>It returns the result of saving.</para>
		/// </summary>
		/// <param name="state"></param>
		public bool SaveAsStateToFile(bool state)
		{
			_forceSaveDialogDisplay = true;
			return SaveStateToFile(state);
		}

		protected virtual bool ShowSaveStateToFileDialog(bool state, string prefix, string directory, int auto_number)
		{
			// Captured before the dialog so ResetCurrentDirectory can put it back when the chosen
			// file is on a removable drive.
			string currDir = System.Environment.CurrentDirectory;

			_savePresentation.InitialDirectory = directory;
			_savePresentation.AutoFilenameStartNumber = auto_number;
			_savePresentation.Prefix = prefix;
			_savePresentation.RestoreDirectory = false;

			_savePresentation.AutoFilenameStartNumber = auto_number;
			_savePresentation.GenerateAutoFileName = true;
			if (state)
			{
				_savePresentation.Filter = "Mode state (*.state)|*.state|All (*.*)|*.*";
				_savePresentation.FileExtension = EXTENSION_FOR_STATE;
				_savePresentation.DefaultExt = EXTENSION_FOR_STATE;
			}
			else
			{

				_savePresentation.Filter = "Mode state (*.trace)|*.trace|All (*.*)|*.*";
				_savePresentation.FileExtension = EXTENSION_FOR_TRACE;
				_savePresentation.DefaultExt = EXTENSION_FOR_TRACE;
			}


			SaveRecallDialogResult result = _savePresentation.ShowSaveDialog();

			//save into file
			if (result == SaveRecallDialogResult.OK)
			{
				string fileNameActual = _savePresentation.FileName;
				// Passed by ref because the save may add the extension, so the path recorded
				// afterwards is the one actually written.
				return DoSaveStateWithIacUpdate(currDir, ref fileNameActual, state);
			}
			ResetCurrentDirectory(_savePresentation.FileName, currDir);
			return false;
		}

		/// <summary>
		/// Actually perform the save of the current state to a file, and update the IApplicationContainer with
		/// the LastStatePath and a StoreSavedInfo call so that the IApplicationContainer knows where the data was
		/// saved.  Used by ShowSaveStateToFileDialog.
		/// </summary>
		protected bool DoSaveStateWithIacUpdate(string origDir, ref string fileNameActual, bool state)
		{
			// Saves synchronously, so succeeded is the real outcome before LastStatePath and the
			// saved info are recorded.
			bool succeeded = DoSaveStateToFile(ref fileNameActual, state, true);
			if (succeeded)
			{
				IApplication iApp = _iac.CurrentApplication as IApplication;
				iApp.LastStatePath = fileNameActual;
				if (state)
				{
					_ism.StoreSavedInfo(DataContainerType.State, fileNameActual);
				}
				else
				{
					_ism.StoreSavedInfo(DataContainerType.TraceState, fileNameActual);
				}
			}
			ResetCurrentDirectory(fileNameActual, origDir);
			return succeeded;
		}

		/// <summary>
		///		<para>Saves the current state into a specified file directly.</para>
		///		<para>If the file name has no extension, the state or trace extension is added.</para>
		///		<para>It returns the result of saving.</para>
		/// </summary>
		/// <param name="filename">specify a file name.</param>
		/// <param name="state"></param>
		/// <param name="synch"></param>
		/// <param name="showAdvisories"></param>
		public bool DoSaveStateToFile(ref string filename, bool state, bool synch, bool showAdvisories = true)
		{
			if (_iac == null)
				return false;

			// Check the file name
			if (!Path.HasExtension(filename))
			{
				// A name without an extension gets .state or .trace according to the flag, and the
				// caller sees the new name through ref. A different extension is refused rather
				// than replaced; the check ignores case, so ".STATE" passes.
				if (state)
					filename = Path.ChangeExtension(filename, EXTENSION_FOR_STATE);
				else
					filename = Path.ChangeExtension(filename, EXTENSION_FOR_TRACE);
			}
			else
			{
				if (state && Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_STATE)
				{
					_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
										_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForState"), "SaveRecall.WrongExtensionForState");
					return false;
				}
				if (!state && Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_TRACE)
				{
					_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
										_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForTrace"), "SaveRecall.WrongExtensionForTrace");
					return false;
				}

			}

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();
			// The "Saving" state and popup set here are cleared by OnCompleteSaveStateFile, not by
			// this method, for synchronous and asynchronous saves alike.
			string message = _saResourceManager.GetMessage("SaveRecall.Saving");
			if (showAdvisories)
			{
				_messageService.PostAdvisoryMsg(message);
				_messageService.PostPopupAdvisoryMsg(message);
			}

			bool asyncSucceeded = false;

			var work = new StateFileSaveWork(_ism, _saveStateFileEvent);
			var data = new StateFileSaveData(filename);

			if (!synch)
			{
				// The result is true as soon as the task is started. The real outcome reaches the
				// user only through OnCompleteSaveStateFile.
				asyncSucceeded = true;
				Task.Factory.StartNew(() => work.Save(data));
			}
			else
				asyncSucceeded = work.Save(data);

			return asyncSucceeded;
		}

		/// <summary>
		/// Runs on the thread that did the save, inside the static lock. A false result without an
		/// exception posts nothing, but the saving state and popup are still cleared.
		/// </summary>
		private void OnCompleteSaveStateFile(object sender, StateFileSaveEventArgs args)
		{
			string fileNameActual = args.Filename;
			Exception exception = args.Exception;

			if (exception == null)
			{
				if (args.Succeeded)
				{
					string filename = System.IO.Path.GetFileName(fileNameActual);
					string message = _saResourceManager.GetMessage("SaveRecall.FileSaved", filename);
					_messageService.PostAdvisoryMsg(message);
				}
			}
			else
				ExamineException(exception);
            _savePresentation.ClearSavingState();
			_messageService.ClearPopupAdvisoryMsg();
		}		
		#endregion

		#region SaveStateToRegister
		/// <summary>
		/// 	<para>Saves the current configuration / state / trace to the register specified.</para>
		/// </summary>
		/// <param name="register">Specify save node. Valid value: 0 – 19</param>
		/// <param name="suffix">Specify the suffix indicating whether to save the state or the trace.</param>
		/// <returns>It returns the result of saving.</returns>
		public bool SaveStateToRegister(int register, string suffix)
		{
			// StoreSavedInfo follows whenever DoSaveStateToRegister returns true, which it does
			// whenever no exception reaches it there.
			if (DoSaveStateToRegister(register, suffix, true))
			{
				_ism.StoreSavedInfo(DataContainerType.UserState, "", register);
				return true;
			}
			return false;
		}
		/// <summary>
		///     <para>Saves the current configuration / state / trace to the register specified.</para>
		/// </summary>
		/// <param name="register">Specify save node. Valid value: 0 – 19</param>
		/// <param name="suffix">Specify the suffix indicating whether to save the state or the trace.</param>
		/// <param name="synch">True to save synchronously, false to save asynchronously.</param>
		public bool DoSaveStateToRegister(int register, string suffix, bool synch)
		{
			if (_iac == null)
				return false;

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();

			try
			{
				var work = new RegisterSaveWork(_ism,_saveRegisterEvent);
				var data = new RegisterSaveData(register, suffix);

				if (!synch)
					ThreadPool.QueueUserWorkItem(new WaitCallback(work.Save), data);
				else
					work.Save(data);
			}
			catch (Exception e)
			{
				ExamineException(e);
                _savePresentation.ClearSavingState();
				return false;
			}

			// The result only says the work was started or run. RegisterSaveWork.Save catches the
			// save's own exceptions and reports them to OnCompleteSaveRegister, so a failed
			// synchronous save still returns true here.
			return true;
		}

		private void OnCompleteSaveRegister(object sender, RegisterSaveEventArgs args)
		{
			int register = args.Register;
			Exception exception = args.Exception;

			if (exception == null)
			{
				if (args.Succeeded)
				{
					string message;

					// The suffix is compared exactly, dot and case included; anything other than
					// ".state" gets the trace message.
					if (args.Suffix == ".state")
					{
						message = _saResourceManager.GetMessage("SaveRecall.SaveStateToRegisterSuccess", register);
					}
					else
					{
						message = _saResourceManager.GetMessage("SaveRecall.SaveTraceToRegisterSuccess", register);
					}
					_messageService.PostAdvisoryMsg(message);
				}
			}
			else
				ExamineException(exception);

            _savePresentation.ClearSavingState();
		}
		#endregion // SaveStateToRegister

		#region Screen Image Save

		#region Save a screen image and a full screen image

		/// <summary>
		/// 	<para>Saves a screen image of the currently active window display to a file using the default methods.</para>
		///		<para>It returns the result of saving.</para>
		/// </summary>
		/// <remarks>
		/// <para>This is equivalent to pressing "File" + "Save" + "Save image"
		/// soft key on the instrument front panel.</para>
		/// <para>This function calls ShowSaveScreenImageToFileDialog function internally.</para>
		/// <para>If you want to customize screen save file dialog, override ShowSaveScreenImageToFileDialog function and replace it.<br/>
		/// Or override this function and implement save dialog base functions.</para> 
		/// </remarks>
		public virtual bool SaveAsScreenImageToFile()
		{
			_forceSaveDialogDisplay = true;
			return SaveScreenImageToFile();
		}

		/// <summary>
		/// 	<para>Saves a screen image of the currently active window display to a file using the default methods.</para>
		///		<para>It returns the result of saving.</para>
		/// </summary>
		/// <remarks>
		/// <para>This is equivalent to pressing "File" + "Save" + "Save image"
		/// soft key on the instrument front panel.</para>
		/// <para>This function calls ShowSaveScreenImageToFileDialog function internally.</para>
		/// <para>If you want to customize screen save file dialog, override ShowSaveScreenImageToFileDialog function and replace it.<br/>
		/// Or override this function and implement save dialog base functions.</para> 
		/// </remarks>
		public virtual bool SaveScreenImageToFile()
		{
			string prefix;
			string directory;
			int auto_number;

			GetLastScreenInfo(out prefix, out directory, out auto_number);

			return ShowSaveScreenImageToFileDialog(prefix, directory, auto_number);
		}

		protected void GetLastScreenInfo(out string prefix, out string directory, out int auto_number)
		{
			// Same scheme as GetLastStateInfo but using the screen path. With no previous path, it
			// uses "Screen", numbered from 0, in the mode's screen folder.
			IApplication app = _iac.CurrentApplication as IApplication;

			if (app != null && app.LastScreenPath != null)
			{
				prefix = GetFilePrefix(app.LastScreenPath);
				directory = Path.GetDirectoryName(app.LastScreenPath);
				auto_number = DataSerializerBase.GetNextFileNumber(app.LastScreenPath);
			}
			else
			{
				prefix = "Screen";
				auto_number = 0;
				directory = ScreenDefaultDirectory;

				if (!Directory.Exists(directory))
					Directory.CreateDirectory(directory);
			}
		}

		protected virtual bool ShowSaveScreenImageToFileDialog(string prefix, string directory, int auto_number)
		{
			string currDir = System.Environment.CurrentDirectory;
			IApplication iApp = _iac.CurrentApplication as IApplication;
			_savePresentation.Filter = "Screen Image (*.png)|*.png";
			_savePresentation.Prefix = prefix;
			_savePresentation.RestoreDirectory = false;

			_savePresentation.FileExtension = DEFAULT_EXTENSION_FOR_SCREEN;
			_savePresentation.DefaultExt = DEFAULT_EXTENSION_FOR_SCREEN;
			_savePresentation.InitialDirectory = directory;
			_savePresentation.GenerateAutoFileName = true;
			_savePresentation.AutoFilenameStartNumber = auto_number;

			// The screen is saved to the temporary image before the dialog covers it; the chosen
			// file is copied from there.
			string tempFile = ScreenImageTempFilePath;
			// The temporary image is written synchronously with notifyUI false, so no "File saved"
			// advisory appears for it. Its result is not checked; a missing temporary file shows
			// up later as a failed copy.
			DoSaveScreenImageToFile(ref tempFile, true, false);

			SaveRecallDialogResult result = _savePresentation.ShowSaveDialog();

			//save into file
			if (result == SaveRecallDialogResult.OK)
			{
				string fileNameActual = _savePresentation.FileName;
				if (DoCopyScreenImageFileFromTempToFile(ref fileNameActual))
				{
					iApp.LastScreenPath = fileNameActual;
					_ism.StoreSavedInfo(DataContainerType.Screen, fileNameActual, 1);
					ResetCurrentDirectory(fileNameActual, currDir);
					return true;
				}

			}
			ResetCurrentDirectory(_savePresentation.FileName, currDir);
			return false;
		}

		/// <summary>
		///<para> Saves a screen image of the currently active window display to a file specified.</para>
		///<para> It returns the result of saving.</para>
		/// </summary>
		/// <param name="filename">Specify name of the file. If no absolute path is given, it saves into the mode-specific screen image file directory</param>
		/// <remarks>
		/// <para>The screen is always saved as a .PNG file. If you include a file extension other than .PNG in the file name, 
		/// an error is returned. If you do not specify a file name extension, the correct extension is automatically added.</para>
		/// <para>If you want to save to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoSaveScreenImageToFile(ref string filename)
		{
			// Public entry point: synchronous, with the "File saved" advisory.
			return DoSaveScreenImageToFile(ref filename, true, true);
		}
		/// <summary>
		///<para> Saves a screen image of the currently active window display to a file specified.</para>
		/// </summary>
		/// <param name="filename">Specify name of the file. If no absolute path is given, it saves into the mode-specific screen image file directory</param>
		/// <param name="synch">Save synchronously</param>
		/// <remarks>
		/// <para>The screen is always saved as a .PNG file. If you include a file extension other than .PNG in the file name, 
		/// an error is returned. If you do not specify a file name extension, the correct extension is automatically added.</para>
		/// <para>If you want to save to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoSaveScreenImageToFile(ref string filename, bool synch, bool notifyUI)
		{
			if (_iac == null)
				return false;

			// Check the file name
			if (!Path.HasExtension(filename))
			{
				// A name without an extension becomes .png; any other extension must be in
				// ValidExtensionsForScreen.
				filename = Path.ChangeExtension(filename, DEFAULT_EXTENSION_FOR_SCREEN);
			}
			else if (!IsValidScreenExtension(filename))
			{
				PostInvalidScreenErrorMsg();
				return false;
			}

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();

			bool asyncSucceeded = false;

			var work = new ImageFileSaveWork(_ism, _saveImageFileEvent);
			var data = new ImageFileSaveData(filename, notifyUI);

			if (!synch)
			{
				asyncSucceeded = true;
				Task.Factory.StartNew(() => work.Save(data));
			}
			else
				asyncSucceeded = work.Save(data);

			return asyncSucceeded;
		}

		protected void PostInvalidScreenErrorMsg()
		{
			// Zero or one valid extension gives the fixed single-extension message. Two or more
			// are listed in the resource format, so { "png", "jpg" } gives ".png, .jpg".
			if (ValidExtensionsForScreen.Length < 2)
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
										_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForScreen"), "SaveRecall.WrongExtensionForScreen");
			}
			else
			{
				string format = _saResourceManager.GetResourceManager("SaveRecall.WrongExtensionsForScreen").GetString("SaveRecall.WrongExtensionsForScreen");
				StringBuilder sb = new StringBuilder();
				foreach (var ext in ValidExtensionsForScreen)
				{
					if (sb.Length > 0)
						sb.Append(", ");
					sb.Append(".");
					sb.Append(ext);
				}
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, string.Format(format, sb.ToString()));
			}
		}

		/// <summary>
		/// <para>Gets the valid extensions for the screen save dialog.</para>
		/// </summary>
		/// <remarks>
		/// <para>It returns array of the string of the file extension.</para>
		/// <para>If you want to change screen save formats, override this property.</para>
		/// </remarks>
		protected virtual string[] ValidExtensionsForScreen
		{
			// Overrides must return lowercase extensions without the dot, because
			// IsValidScreenExtension compares the lowercased, dot-stripped file extension against
			// each entry.
			get
			{
				return DefaultValidExtensionsForScreen;
			}
		}

		/// <summary>
		/// <para>It checks a file extension of current active screen save format.</para>
		/// <para>It returns result of checking.</para>
		/// </summary>
		/// <remarks>It is consistent with SaveScreenImageToFile, SaveScreenImageToStream function</remarks>
		protected bool IsValidScreenExtension(string filename)
		{
			// Null, empty, a path that Path.GetExtension rejects, and a name with no extension all
			// give false.
			if (string.IsNullOrEmpty(filename))
				return false;
			string fileExtension = string.Empty;
			try
			{
				fileExtension = Path.GetExtension(filename).ToLower();
			}
			catch
			{
				return false;
			}

			if (string.IsNullOrEmpty(fileExtension))
				return false;

			if (fileExtension.StartsWith("."))
				fileExtension = fileExtension.Substring(1);

			foreach (var ext in ValidExtensionsForScreen)
				if (fileExtension == ext)
					return true;
			return false;
		}

		private void OnCompleteSaveImageFile(object sender, ImageFileSaveEventArgs args)
		{
			string fileNameActual = args.Filename;
			Exception exception = args.Exception;

			if (exception == null)
			{
				// Only visible saves announce the file; the temporary image save passes notifyUI
				// false.
				if (args.Succeeded && args.NotifyUI)
				{
					string filename = Path.GetFileName(fileNameActual);
					string message = _saResourceManager.GetMessage("SaveRecall.FileSaved", filename);
					_messageService.PostAdvisoryMsg(message);
				}
			}
			else
				ExamineException(exception);
		
            _savePresentation.ClearSavingState();
		}

		#endregion // screen save

		#region Save only a screen image

		/// <summary>
		/// <para>Copies the saved temporary screen image to the destination image file.</para>
		/// <para>It returns result of copying.</para>
		/// </summary>
		/// <param name="filename">Please refer to SaveScreenImageToFile function</param>
		/// <remarks>
		/// <para>If <c>filename</c> does not include an extension, a default extension is added based on the current screensave form. 
		/// If <c>filename</c> includes a file extension that does not match the current screensave form, an error message is posted.</para>
		/// <para>The temporary file at ScreenImageTempFilePath must have been saved before this function is called.</para>
		/// </remarks>
		public bool DoCopyScreenImageFileFromTempToFile(ref string filename)
		{
			if (_iac == null)
				return false;

			// Check the file name
			if (!Path.HasExtension(filename))
			{
				filename = Path.ChangeExtension(filename, DEFAULT_EXTENSION_FOR_SCREEN);
			}
			else if (!IsValidScreenExtension(filename))
			{
				PostInvalidScreenErrorMsg();
				return false;
			}

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();

			bool ret = false;
			try
			{
				// Overwrites an existing destination. The "File saved" advisory is posted here
				// directly because this copy does not go through a worker or completion handler.
				System.IO.File.Copy(ScreenImageTempFilePath, filename, true);
				string file = Path.GetFileName(filename);
				string message = _saResourceManager.GetMessage("SaveRecall.FileSaved", file);
				_messageService.PostAdvisoryMsg(message);
				ret = true;
			}
			catch (Exception e)
			{
				ExamineException(e);
			}
			finally
			{
				// Release the hold on the "Saving" advisory.
				_savePresentation.ClearSavingState();
			}
			return ret;
		}

		/// <summary>
		/// Get the path of the temporary screen save file
		/// </summary>
		public string ScreenImageTempFilePath
		{
			get
			{
				return TEMP_SCREEN_IMAGE_FILE_PATH;
			}
		}
		#endregion // screen image save only

		#region Save only a full screen image

		/// <summary>
		/// <para>Saves a full screen image of the currently active window display to a Stream by SCPI command only.</para>
		/// <para>The Colors are depended on the COLor:PALette:{DARK|LIGHT}? </para>
		/// </summary>
		/// <param name="strm"> Enter a Stream that has all of save file.</param>
		public bool DoSaveScreenImageToStream(Stream strm)
		{
			if (_iac == null)
				return false;

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();

			// Exceptions are not caught here and reach the caller. The saving state is cleared
			// either way, and true means only that no exception occurred.
			try
			{
				// Generate a full screen image.
				((ISaveRecall)_ism).SaveScreenImage(strm);
			}
			finally
			{
				// Release the hold on the "Saving" advisory.
				_savePresentation.ClearSavingState();
			}

			return true;
		}

		#endregion // full screen image save only
		#endregion Screen Image Save

		#region ScreenConfig Save

		/// <summary>
		/// 	<para>Saves a screen configure to a file using the default methods.</para>
		///		<para>It returns the result of saving.</para>
		/// </summary>
		/// <remarks>
		/// <para>This function calls ShowSaveScreenConfigToFileDialog function internally.</para>
		/// <para>If you want to customize screen save file dialog, override ShowSaveScreenConfigToFileDialog function and replace it.<br/>
		/// Or override this function and implement save dialog base functions.</para> 
		/// </remarks>
		public virtual bool SaveScreenConfigToFile()
		{	
			string prefix;
			string directory;
			int auto_number;

			GetLastScreenPlusStateInfo(out prefix, out directory, out auto_number);

			return ShowSaveScreenConfigToFileDialog(prefix, directory, auto_number);
		}

		protected void GetLastScreenPlusStateInfo(out string prefix, out string directory, out int auto_number)
		{

			// The last path is kept on this instance, not on the application, unlike the state and
			// screen image paths.
			if (!string.IsNullOrEmpty(LastScreenConfigPath))
			{
				prefix = GetFilePrefix(LastScreenConfigPath);
				directory = Path.GetDirectoryName(LastScreenConfigPath);
				auto_number = DataSerializerBase.GetNextFileNumber(LastScreenConfigPath);
			}
			else
			{
				prefix = ScreenPlusStateInfoPrefix;
				auto_number = 0;
				directory = ScreenConfigDefaultDirectory;

				if (!Directory.Exists(directory))
					Directory.CreateDirectory(directory);
			}
		}

        protected String LastScreenConfigPath { get; set; }

		protected virtual bool ShowSaveScreenConfigToFileDialog(string prefix, string directory, int auto_number)
		{
			string currDir = System.Environment.CurrentDirectory;
			IApplication iApp = _iac.CurrentApplication as IApplication;
			_savePresentation.Filter = "Screen Config (*.screen)|*.screen";
			_savePresentation.Prefix = prefix;
			_savePresentation.RestoreDirectory = false;

			_savePresentation.FileExtension = EXTENSION_FOR_SCREEN_CONFIG;
			_savePresentation.DefaultExt = EXTENSION_FOR_SCREEN_CONFIG;
			_savePresentation.InitialDirectory = directory;
			_savePresentation.GenerateAutoFileName = true;
			_savePresentation.AutoFilenameStartNumber = auto_number;

			SaveRecallDialogResult result = _savePresentation.ShowSaveDialog();

			//save into file
			if (result == SaveRecallDialogResult.OK)
			{
				string fileNameActual = _savePresentation.FileName;
				// The one-argument overload is synchronous, so LastScreenConfigPath is set only
				// after the file was really written.
				if (DoSaveScreenConfigToFile(ref fileNameActual))
				{
					LastScreenConfigPath = fileNameActual;
					ResetCurrentDirectory(fileNameActual, currDir);
					return true;
				}

			}
			ResetCurrentDirectory(_savePresentation.FileName, currDir);
			return false;
		}
		/// <summary>
		///<para>Saves a screen configure to a file specified</para>
		///<para>It returns the result of save.</para>
		/// </summary>
		/// <param name="filename">Specifies the file name to which to save the screen configuration.</param>
		/// <remarks>
		/// <para>  The file must be saved with a .screen extension. An error is returned</para>
		/// <para> if you use any other extension. If you do not specify a file name extension,</para>
		/// <para> the correct extension is automatically added. </para>
		/// <para>If you want to save to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoSaveScreenConfigToFile(ref string filename)
		{
			return DoSaveScreenConfigToFile(ref filename, true, true);
		}

		/// <summary>
		///<para>Saves a screen configure to a file specified</para>
		/// </summary>
		/// <param name="filename">Specifies the file name to which to save the screen configuration.</param>
		/// <param name="synch">True to save synchronously, false to save asynchronously</param>
		/// <remarks>
		/// <para>  The file must be saved with a .screen extension. An error is returned</para>
		/// <para> if you use any other extension. If you do not specify a file name extension,</para>
		/// <para> the correct extension is automatically added. </para>
		/// <para>If you want to save to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoSaveScreenConfigToFile(ref string filename, bool synch, bool notifyUI)
		{
			// A null or empty name returns false without any message, and so does a missing
			// virtual view manager below.
			if (string.IsNullOrEmpty(filename))
				return false;

			var timer = new DiagRuntimeIntervalTimer(
					string.Format("Save Screen Configuration to '{0}'",
								System.IO.Path.GetFileName(filename)),
					DiagRuntimeCategory.SaveRecall);

			bool retVal = false;

			try
			{
				_savePresentation.WaitForPriorUiActions(2000);

				// Are we saving from Native GUI mode with Virtual View available?
				IVirtualViewManagerSaveRecall vvm =
					InstrumentServiceProvider.GetService(typeof(IVirtualViewManager)) as IVirtualViewManagerSaveRecall;
				if (vvm == null)
					return false;


				// Check the file name
				if (!Path.HasExtension(filename))
				{
					filename = Path.ChangeExtension(filename, EXTENSION_FOR_SCREEN_CONFIG);
				}
				else
				{
					string fileExtension = Path.GetExtension(filename);
					// Compared after removing the dot and lowercasing, so ".SCREEN" is accepted.
					if (fileExtension.StartsWith("."))
						fileExtension = fileExtension.Substring(1);
					fileExtension = fileExtension.ToLower();
					if (fileExtension != EXTENSION_FOR_SCREEN_CONFIG)
					{
						_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
							_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForScreenConfig"), "SaveRecall.WrongExtensionForScreenConfig");
						return false;
					}
				}

				// Display the "Saving" advisory.
				_savePresentation.ShowSavingState();

				var work = new ScreenConfigFileSaveWork(_saveScreenConfigEvent);
				var data = new ScreenConfigFileSaveData(filename);

				// If the save is asynchronous, then return need to true first to aviod re-entry.
				//  The result will be disregarded anyway.
				if (!synch)
				{
					retVal = true;
					Task.Factory.StartNew(() => work.Save(data));
				}
				else
					retVal = work.Save(data);

				return retVal;
			}
			finally
			{
				// retVal is true for any asynchronous save that was started, so the timer records
				// "saved" before the outcome is known. Every early return inside the try still
				// passes through here with "failed".
				timer.Stop(retVal ? "saved" : "failed");
			}
		}

		/// <summary>
		/// Screen configuration saves have no success advisory; only errors are reported.
		/// </summary>
		private void OnCompleteSaveScreenConfigFile(object sender, ScreenConfigFileSaveEventArgs args)
		{
			Exception exception = args.Exception;

			if (exception != null)
				ExamineException(exception);
            _savePresentation.ClearSavingState();
		}
		#endregion // Screen Config Save

		#region Export Data to file

		/// <summary>
		/// 	<para>Save the specified data type's data using the default export as dialog.</para>
		///		It returns the result of saving.
		/// </summary>
		///	<param name="dataType">Specify the type of the data to be exported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.
		///    </param>
		/// <remarks>
		/// <para>This is equivalent to pressing "File" + "Save As" soft key on the instrument front panel.</para>
		/// <para>This function displays trace data save dialog.</para>
		/// <para>It is designed for when trying to export current parameter of one screen.If you want to save the state file use SaveStateToFile() function.</para>
		/// <para>The default directory is not current directory. So if you want to set the default directory yourself, you have to override this method.</para>
		/// </remarks>
		public virtual bool ExportAsDataToFile(DataContainerType dataType, int index)
		{
			_forceSaveDialogDisplay = true;
			return ExportDataToFile(dataType, index);
		}

		/// <summary>
		/// 	<para>Save the specified data type's data using the default methods.</para>
		///		It returns the result of saving.
		/// </summary>
		///	<param name="dataType">Specify the type of the data to be exported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.
		///</param>
		/// <remarks>
		/// <para>This function shows the save dialog internally.</para>
		/// <para>If you want to customize export data file dialog, override this function and implement save dialog base functions.</para> 
		/// </remarks>
		public virtual bool ExportDataToFile(DataContainerType dataType, int index)
		{
			IApplication iApp = _iac.CurrentApplication as Agilent.SA.Application.IApplication;
			IDataSerializerContainer idsc = _ism as IDataSerializerContainer;

			IDataSerializer ids = idsc.FindDataSerializer(dataType);
			string currDir = System.Environment.CurrentDirectory;

			if (ids == null)
				return false;

			_savePresentation.Filter = ids.FileNameFilter;
			_savePresentation.FilterIndex = ids.FilterIndex;
			_savePresentation.FileExtension = ids.FileExtension;
			_savePresentation.DefaultExt = ids.FileExtension;
			_savePresentation.Prefix = ids.AutoFilePrefix;
			_savePresentation.InitialDirectory = GetDataDefaultDirectory(dataType,null);

			_savePresentation.AutoFilenameStartNumber = ids.AutoFileNumber;
			_savePresentation.FileName = ids.LastFilePath;
			_savePresentation.RestoreDirectory = false;
			_savePresentation.GenerateAutoFileName = true;

			// Created before the dialog so it can open there.
			if (!Directory.Exists(_savePresentation.InitialDirectory))
				Directory.CreateDirectory(_savePresentation.InitialDirectory);

			SaveRecallDialogResult result = _savePresentation.ShowSaveDialog();

			//save into file
			if (result == SaveRecallDialogResult.OK)
			{
				// The filter index is kept even if the export then fails.
				ids.FilterIndex = _savePresentation.FilterIndex;
				string fileNameActual = _savePresentation.FileName;
				// The export is started asynchronously, so true here only means it was started.
				// LastFilePath, the extension and the saved info are recorded before the file is
				// written, and a later failure arrives only through OnCompleteSaveDataFile.
				if (this.DoExportDataToFile(ref fileNameActual, dataType, index, false /* = not synch */))
				{
					ids.LastFilePath = fileNameActual;
					UpdateLastExtension(ids, fileNameActual);
					_ism.StoreSavedInfo(dataType, fileNameActual, index);
					ResetCurrentDirectory(fileNameActual, currDir);
					return true;
				}
			}
			ResetCurrentDirectory(_savePresentation.FileName, currDir);
			return false;
		}

		/// <summary>
		/// Makes the serializer's default extension follow the one last used, with dots removed, so
		/// saving "trace.CSV" sets it to "CSV" when it differs. Errors are ignored, so this
		/// bookkeeping never fails a save that has already started.
		/// </summary>
		protected void UpdateLastExtension(IDataSerializer ids, string fileNameActual)
		{
			String fileExtension = "";
			String lastExtension = "";
			try
			{
				fileExtension = Path.GetExtension(fileNameActual);
				if (fileExtension != null)
				{
					lastExtension = fileExtension.Replace(".", "");
					if (lastExtension.CompareTo(ids.FileExtension) != 0)
					{
						ids.FileExtension = lastExtension;
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// <para> Saves the specified data type's data to a file specified.</para>
		/// <para> It returns the result of saving.</para>
		/// </summary>
		///	<param name="filename"> Specify the name of the file.</param>
		///	<param name="dataType">Specify the type of the data to be exported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.
		///    </param>
		/// <remarks>
		/// <para>If you want to save to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoExportDataToFile(ref string filename, DataContainerType dataType, int index)
		{
			return DoExportDataToFile(ref filename, dataType, index, true/*=synch*/);
		}

		protected bool DoExportDataToFile(ref string filename, DataContainerType dataType, int index, bool synch)
		{
			return DoExportDataToFile(ref filename, dataType, index, synch, true);
		}

		/// <summary>
		/// <para> Saves the specified data type's data to a file specified.</para>
		/// <para> It returns the result of saving.</para>
		/// </summary>
		///	<param name="filename"> Specify the name of the file.</param>
		///	<param name="dataType">Specify the type of the data to be exported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.
		///    </param>
		/// <param name="synch">
		///    True to save synchronously, false to save asynchronously.
		///    </param>
		/// <param name="showAdvisories">
		///    True to show advisories (at advisory level of the IMessageService), false
		///    to keep advisories internal.
		///    </param>
		/// <remarks>
		/// <para>If you want to save to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoExportDataToFile(ref string filename, DataContainerType dataType, 
									   int index, bool synch, bool showAdvisories)
		{
			// The original culture is captured before the null check. From the switch below
			// onwards every return path restores it; the early returns do it by hand because they
			// lie outside the try/finally.
			CultureInfo origCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

			if (_iac == null)
				return false;

			System.Threading.Thread.CurrentThread.CurrentCulture = EnglishUS;

			IDataSerializerContainer idsc = _ism as IDataSerializerContainer;

			IDataSerializer ids = idsc.FindDataSerializer(dataType);
			if (ids != null)
			{
				// Check the file name
				if (!Path.HasExtension(filename))
				{
					// The serializer decides the extension: a missing one is added from
					// ids.FileExtension, and one that is present must pass ids.CheckFileExtension.
					filename = Path.ChangeExtension(filename, ids.FileExtension);
				}
				else if (!ids.CheckFileExtension(filename))
				{
					_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
						_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForData"),
						"SaveRecall.WrongExtensionForData",
						"." + ids.FileExtension);
					System.Threading.Thread.CurrentThread.CurrentCulture = origCultureInfo;
					return false;
				}
			}
			else
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = origCultureInfo;
				// A data type without a serializer returns false with no message.
				return false;
			}

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();
			string message = _saResourceManager.GetMessage("SaveRecall.Saving");
			if (showAdvisories)
			{
				_messageService.PostAdvisoryMsg(message);
				_messageService.PostPopupAdvisoryMsg(message);
			}

			bool asyncSucceeded = false;
			try
			{
				var work = new DataFileSaveWork(_ism, _saveDataFileEvent);
				var data = new DataFileSaveData(dataType, filename, index);
				if (!synch)
				{
					asyncSucceeded = true;
					// In the asynchronous case the finally restores this thread's culture at once,
					// and the task sets its own in DataFileSaveWork.DoSave.
					Task.Factory.StartNew(() => work.Save(data));
					return asyncSucceeded;
				}

				asyncSucceeded = work.Save(data);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = origCultureInfo;
			}

			return asyncSucceeded;
		}

		private void OnCompleteSaveDataFile(object sender, DataFileSaveEventArgs args)
		{
			DataContainerType dataType = args.DataType;
			string fileNameActual = args.Filename;
			int index = args.Index;
			Exception exception = args.Exception;

			if (exception == null)
			{
				if (args.Succeeded)
				{
					string filename = Path.GetFileName(fileNameActual);
					string message = _saResourceManager.GetMessage("SaveRecall.FileSaved", filename);
					_messageService.PostAdvisoryMsg(message);
				}
			}
			else
				ExamineException(exception);
            _savePresentation.ClearSavingState();
			_messageService.ClearPopupAdvisoryMsg();
		}


		#endregion // Export Data to file

		#region Export Sequence File
		public virtual bool ExportSequenceToFile(bool hasSource, bool hasAnalyzer)
		{
			string prefix;
			string directory;
			int auto_number;

			GetLastSequenceInfo(out prefix, out directory, out auto_number);

			string currDir = System.Environment.CurrentDirectory;

			return ShowExportSequenceToFileDialog(hasSource, hasAnalyzer, prefix, directory, auto_number);
		}

		protected void GetLastSequenceInfo(out string prefix, out string directory, out int auto_number)
		{
			IApplication app = _iac.CurrentApplication as IApplication;

			// Sequence exports share LastStatePath with state files, so each moves the other's
			// default folder, prefix and number. ShowExportSequenceToFileDialog writes it on
			// success.
			if (app != null && app.LastStatePath != null)
			{
				prefix = GetFilePrefix(app.LastStatePath);
				directory = Path.GetDirectoryName(app.LastStatePath);
				auto_number = DataSerializerBase.GetNextFileNumber(app.LastStatePath);
			}
			else
			{
				prefix = SPREADSHEET_FOR_SEQUENCE;
				auto_number = 0;
				directory = SequenceDefaultDirectory;

				if (!Directory.Exists(directory))
					Directory.CreateDirectory(directory);
			}
		}

		protected virtual bool ShowExportSequenceToFileDialog(bool hasSource, bool hasAnalyzer, string prefix, string directory, int auto_number)
		{
			string currDir = System.Environment.CurrentDirectory;
			IApplication iApp = _iac.CurrentApplication as IApplication;

			_savePresentation.Prefix = prefix;
			_savePresentation.RestoreDirectory = false;


			_savePresentation.Filter = "Sequence (*.txt)|*.txt|All (*.*)|*.*";
			_savePresentation.FileExtension = EXTENSION_FOR_SEQUENCE;
			_savePresentation.DefaultExt = EXTENSION_FOR_SEQUENCE;


			_savePresentation.InitialDirectory = directory;
			_savePresentation.GenerateAutoFileName = true;
			_savePresentation.AutoFilenameStartNumber = auto_number;

			SaveRecallDialogResult result = _savePresentation.ShowSaveDialog();

			//save into file
			if (result == SaveRecallDialogResult.OK)
			{
				bool exported = DoExportSequenceToFile(_savePresentation.FileName, hasSource, hasAnalyzer);
				if (exported)
				{
					iApp.LastStatePath = _savePresentation.FileName;
				}

				ResetCurrentDirectory(_savePresentation.FileName, currDir);
				return exported;
			}
			ResetCurrentDirectory(_savePresentation.FileName, currDir);
			return false;
		}

		/// <summary>
		/// <para>Saves a current source list to a file by SCPI command.</para>
		/// <para>The sequence file is saved into the default sequence directory.</para>
		/// </summary>
		/// <param name="filename">Please refer to ExportSequenceToFile</param>
		public void ExportSequenceToFileByScpi(string filename, bool hasSource, bool hasAnalyzer)
		{
			string directory = SequenceDefaultDirectory;

			if (!Directory.Exists(directory))
				Directory.CreateDirectory(directory);

			// Path.Combine returns a rooted filename unchanged, so an absolute path bypasses the
			// default folder, although that folder is still created. The result is dropped; errors
			// are posted by DoExportSequenceToFile.
			string finename = Path.Combine(SequenceDefaultDirectory, filename);

			DoExportSequenceToFile(finename, hasSource, hasAnalyzer);
		}

		public void ExportSourceListSequence(string filename, bool hasSource)
		{
			ExportSequenceToFileByScpi(filename, hasSource, false);
		}

		/// <summary>
		/// <para>Saves a current sequence to a file specified.</para>
		/// <para>It returns the result of saving.</para>
		/// </summary>
		/// <param name="filename">Specify a file name. If you want to save into USB device, you may have to ask IO connectioning information with the file name from UI layer.</param>
		/// <param name="hasSource">When true, the source is included in the exported file</param>
		/// <param name="hasAnalyzer">When true, the measurement setup of analyzer is included in the exported file</param> 
		public bool DoExportSequenceToFile(string filename, bool hasSource, bool hasAnalyzer)
		{
			if (_iac == null)
				return false;

			// Check the file name
			if (!Path.HasExtension(filename))
			{
				filename = Path.ChangeExtension(filename, EXTENSION_FOR_SEQUENCE);
			}
			else if (Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_SEQUENCE)
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
					_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForSequence"), "SaveRecall.WrongExtensionForSequence");
				return false;
			}

			// Display a "Saving" advisory.
			_savePresentation.ShowSavingState();

			string message = _saResourceManager.GetMessage("SaveRecall.Saving");
			_messageService.PostAdvisoryMsg(message);

			try
			{
				// The target folder is created when missing, so saving into a new folder works.
				if (!Directory.Exists(Path.GetDirectoryName(filename)))
					Directory.CreateDirectory(Path.GetDirectoryName(filename));
				((ISaveRecall)_ism).ExportSequence(filename, hasSource, hasAnalyzer);
			}
			catch (Exception e)
			{
				ExamineException(e);
                _savePresentation.ClearSavingState();
				return false;
			}
			string file = Path.GetFileName(filename);
			message = _saResourceManager.GetMessage("SaveRecall.FileSaved", file);
			_messageService.PostAdvisoryMsg(message);
            _savePresentation.ClearSavingState();

			return true;
		}
		#endregion

		#region Import Sequence File
		public void ImportSourceListSequence(string filename, bool hasSource)
		{
			ImportSequenceFromFileByScpi(filename, hasSource, false);
		}

		public virtual bool ImportSequenceFromFile(bool hasSource, bool hasAnalyzer)
		{

			String filter = "Sequence (*.txt)|*.txt";

			IApplication iApp = _iac.CurrentApplication as IApplication;
			string directory;
			if (iApp != null && iApp.LastStatePath != null)
			{
				directory = Path.GetDirectoryName(iApp.LastStatePath);
			}
			else
			{
				directory = SequenceDefaultDirectory;
			}
			return ShowImportSequenceFromFileDialog(hasSource, hasAnalyzer, directory, filter);
		}

		protected virtual bool ShowImportSequenceFromFileDialog(bool hasSource, bool hasAnalyzer, string initialDirectory, string filter)
		{
			string currDir = System.Environment.CurrentDirectory;

			IApplication iApp = _iac.CurrentApplication as IApplication;

			SetupOpenFileDialog(initialDirectory, filter);

			SaveRecallDialogResult result = _recallPresentation.ShowOpenDialog();

			if (result == SaveRecallDialogResult.OK)
			{

				if (DoImportSequenceFromFile(_recallPresentation.FileName, hasSource, hasAnalyzer))
				{

					iApp.LastStatePath = Path.GetFullPath(_recallPresentation.FileName);
					ResetCurrentDirectory(_recallPresentation.FileName, currDir);

					return true;
				}
			}
			ResetCurrentDirectory(_recallPresentation.FileName, currDir);
			return false;
		}

		/// <summary>
		/// <para>Loads the source list file from the default sequence directory.</para>
		/// </summary>
		/// <param name="filename">Specify a file name to be loaded from the default directory.</param>
		/// <param name="hasSource">When true, the source is included in the imported file</param>
		/// <param name="hasAnalyzer">When true, the measurement setup of analyzer is included in the imported file</param>
		public void ImportSequenceFromFileByScpi(string filename, bool hasSource, bool hasAnalyzer)
		{
			// Path.Combine returns a rooted filename unchanged. A missing file posts an execution
			// error with empty text.
			string fullFilePath = Path.Combine(SequenceDefaultDirectory, filename);

			if (File.Exists(fullFilePath))
			{
				DoImportSequenceFromFile(fullFilePath, hasSource, hasAnalyzer);
			}
			else
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallExecutionError, "");
			}
		}

		protected bool DoImportSequenceFromFile(string filename, bool hasSource, bool hasAnalyzer)
		{
			bool ret = true;
			// This local hides the field of the same name; messages here go to whatever
			// IMessageService the service provider returns at this call.
			IMessageService _messageService = InstrumentServiceProvider.GetService<IMessageService>();


			if (!Path.HasExtension(filename))
			{
				filename = Path.ChangeExtension(filename, EXTENSION_FOR_SEQUENCE);
			}
			else if (Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_SEQUENCE)
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
					_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForSequence"), "SaveRecall.WrongExtensionForSequence");
				return false;
			}

			string message = _saResourceManager.GetMessage("SaveRecall.Recalling");
			_messageService.PostAdvisoryMsg(message);

			try
			{
				((ISaveRecall)_ism).ImportSequence(filename, hasSource, hasAnalyzer);
				string file = Path.GetFileName(filename);
				message = _saResourceManager.GetMessage("SaveRecall.FileRecalled", file);
				_messageService.PostAdvisoryMsg(message);
			}
			catch (Exception e)
			{
				ExamineException(e);
				ret = false;

			}
			return ret;
		}
		#endregion

		#region RecallStateFromFile

		/// <summary>
		/// <para> Shows a dialog to recall a state or trace data from a file. It returns the result of recalling.</para>
		/// </summary>
		/// <param name="state"></param>
		public virtual bool RecallStateFromFile(bool state)
		{
			String filter;
			if (state)
				filter = "Mode state (*.state)|*.state";
			else
				filter = "Mode state (*.trace)|*.trace";


			IApplication iApp = _iac.CurrentApplication as IApplication;
			string initDirectory;
			if (iApp != null && iApp.LastStatePath != null)
			{
				initDirectory = Path.GetDirectoryName(iApp.LastStatePath);
			}
			else
			{
				initDirectory = StateDefaultDirectory;
			}

			return ShowRecallStateFromFileDialog(initDirectory, filter, state);
		}

		protected virtual bool ShowRecallStateFromFileDialog(string initialDirectory, string filter, bool state)
		{
			string currDir = System.Environment.CurrentDirectory;

			// Sets the process current directory to the starting folder before the dialog. It is
			// put back only when ResetCurrentDirectory sees the chosen file on a removable drive.
			if (Directory.Exists(initialDirectory))
				Directory.SetCurrentDirectory(initialDirectory);

			SetupOpenFileDialog(initialDirectory, filter, state);

			IApplication iApp = _iac.CurrentApplication as IApplication;

			SaveRecallDialogResult result = _recallPresentation.ShowOpenDialog();

			if (result == SaveRecallDialogResult.OK)
			{
				if (DoRecallStateFromFile(_recallPresentation.FileName, state))
				{
					// Stored as a full path so a relative name from the dialog does not depend on
					// the current directory later.
					iApp.LastStatePath = Path.GetFullPath(_recallPresentation.FileName);
					ResetCurrentDirectory(_recallPresentation.FileName, currDir);
					return true;
				}
			}
			ResetCurrentDirectory(_recallPresentation.FileName, currDir);
			return false;
		}

		/// <summary>
		/// <para>Recall a state or trace data from a file specified.</para>
		/// <para>It returns the result of recalling.</para>
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="state"></param>
		public bool DoRecallStateFromFile(string filename, bool state)
		{
			return DoRecallStateFromFile(filename, state, true);
		}

		/// <summary>
		/// <para>Loads a mode state from a specified file name.</para>
		/// <para>It returns the result of loading.</para>
		/// </summary>
		/// <param name="filename">Specify the name of state or trace file. If no absolute path is given, the state is recalled from the mode-specific state file directory.</param>
		/// <param name="state"></param>
		/// <param name="showAdvisories">True to post and keep advisory messages true for easy debugging; false to keep such
		///     notifications internal to RecallState.(True is assumed for the other overload.)</param>
		public bool DoRecallStateFromFile(string filename, bool state, bool showAdvisories)
		{
			if (_iac == null)
				return false;

			// Check the file name
			if (!Path.HasExtension(filename))
			{
				// The state flag only chooses the extension added to a bare name. A name already
				// ending in .state or .trace is accepted either way, and the wrong-extension
				// message is the state one in both cases.
				if (state)
					filename = Path.ChangeExtension(filename, EXTENSION_FOR_STATE);
				else
					filename = Path.ChangeExtension(filename, EXTENSION_FOR_TRACE);
			}
			else if (Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_STATE && Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_TRACE)
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
					_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForState"), "SaveRecall.WrongExtensionForState");
				return false;
			}

			// Display an advisory.
			string message = _saResourceManager.GetMessage("SaveRecall.Recalling");
			if (showAdvisories)
			{
				_messageService.PostAdvisoryMsg(message);
				_messageService.PostPopupAdvisoryMsg(message);
			}

			try
			{
				if (((ISaveRecall)_ism).RecallState(filename))
				{
					string file = Path.GetFileName(filename);
					message = _saResourceManager.GetMessage("SaveRecall.FileRecalled", file);
					if (showAdvisories)
						_messageService.PostAdvisoryMsg(message);

					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				ExamineException(e);
				return false;
			}
			finally
			{
				// Clears the popup on every exit after the name checks, even when showAdvisories
				// was false and no popup was posted.
				_messageService.ClearPopupAdvisoryMsg();
			}
		}
		#endregion

		#region Screen Configuration Recall

		/// <summary>
		/// Recalls a screen configuration from a file specified.
		/// It returns the result of recalling.
		/// </summary>
		/// <param name="filename"> 
		/// The name of the screen configuration file. </param>
		/// <returns></returns>
		public bool DoRecallScreenConfigFromFile(string filename)
		{
			return DoRecallScreenConfigFromFile(filename, true);
		}

		/// <summary>
		/// Recalls a screen configuration from a file specified.
		/// It returns the result of recalling.
		/// </summary>
		/// <param name="filename"> 
		/// The name of the screen configuration file. </param>
		/// <param name="showAdvisories">True to post advisory messages; false to keep such
		///     notifications internal. (True is assumed for the other overload.)</param>
		/// <returns></returns>
		public bool DoRecallScreenConfigFromFile(string filename, bool showAdvisories)
		{
			if (string.IsNullOrEmpty(filename))
				return false;

			var timer = new DiagRuntimeIntervalTimer(
						string.Format("Recall Screen Configuration from '{0}'",
									System.IO.Path.GetFileName(filename)),
						DiagRuntimeCategory.SaveRecall);

			bool retVal = false;

			try
			{
				_recallPresentation.WaitForPriorUiActions(5000);

				string message;

				IVirtualViewManagerSaveRecall vvm =
					InstrumentServiceProvider.GetService(typeof(IVirtualViewManager)) as IVirtualViewManagerSaveRecall;
				// Checked before the file name, so without a view manager even a bad name returns
				// false with no message.
				if (vvm == null)
					return false;

				// Check the file name
				if (!Path.HasExtension(filename))
				{
					filename = Path.ChangeExtension(filename, EXTENSION_FOR_SCREEN_CONFIG);
				}
				else if (Path.GetExtension(filename).ToLower() != "." + EXTENSION_FOR_SCREEN_CONFIG)
				{
					_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile,
						_saResourceManager.GetResourceManager("SaveRecall.WrongExtensionForScreenConfig"), "SaveRecall.WrongExtensionForScreenConfig");
					return false;
				}

				if (!File.Exists(filename))
				{
					_messageService.PostErrorMsg(ScpiStatusNumber.SaveRecallExecutionError,
						_saResourceManager.GetResourceManager("SaveRecall.InvalidFileName"), "SaveRecall.InvalidFileName");
					return false;
				}

				// Display an advisory.
				message = _saResourceManager.GetMessage("SaveRecall.Recalling");
				if (showAdvisories)
				{
					_messageService.PostAdvisoryMsg(message);
					_messageService.PostPopupAdvisoryMsg(message);
				}

				FileStream stream = null;
				try
				{
					stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
					BinaryFormatter serializer = new BinaryFormatter();
					// The binder limits what the file may contain to the types ScreenConfigBinder
					// allows; a rejected type throws and is handled in the catch below.
					serializer.Binder = new ScreenConfigBinder(vvm.GetType().Assembly);
					// A stream whose root object is not a Hashtable gives null here and a false
					// result with no message.
					Hashtable table = serializer.Deserialize(stream) as Hashtable;
					if (table != null)
					{
						vvm.RecallState(table);
						string file = Path.GetFileName(filename);
						message = _saResourceManager.GetMessage("SaveRecall.FileRecalled", file);
						if (showAdvisories)
							_messageService.PostAdvisoryMsg(message);

						retVal = true;
					}
					else
						retVal = false;
					return retVal;
				}
				catch (Exception e)
				{
					ExamineException(e);
					// Close is called again in finally; a second Close on a FileStream does
					// nothing.
					if (stream != null)
						stream.Close();
					retVal = false;
					return retVal;
				}
				finally
				{
					if (stream != null)
						stream.Close();
					_messageService.ClearPopupAdvisoryMsg();
				}
			}
			finally
			{
				timer.Stop(retVal ? "recalled" : "failed");
			}
		}
		#endregion

		#region RecallStateFromRegister
		/// <summary>
		/// 	<para>Loads the state or trace data from the register specified.</para>
		///		<para>It returns the result of recalling.</para>
		/// </summary>
		/// <param name="register">Specify load node. Valid value: 0 – 19</param>
		/// <param name="suffix">Specify the suffix indicating whether to load the state or the trace</param>
		public bool RecallStateFromRegister(int register, string suffix)
		{
			if (_iac == null)
				return false;

			string message = _saResourceManager.GetMessage("SaveRecall.Recalling");
			_messageService.PostAdvisoryMsg(message);

			bool ret = false;
			try
			{
				// Synchronous, unlike the register save, so ret is the real outcome.
				ret = ((ISaveRecall)_ism).RecallState(register, suffix);
			}
			catch (Exception e)
			{
				ExamineException(e);
				return false;
			}
			if (ret)
			{
				if (suffix == ".state")
				{
					message = _saResourceManager.GetMessage("SaveRecall.RecallStateFromRegisterSuccess", register);
				}
				else
				{
					message = _saResourceManager.GetMessage("SaveRecall.RecallTraceFromRegisterSuccess", register);
				}
				_messageService.PostAdvisoryMsg(message);
			}
			return ret;
		}
		#endregion

		#region Preset recall

		/// <summary>
		/// Preset masks and EVM setups are recalled through the same RecallState call as state
		/// files, and the chosen name is passed on as picked.
		/// </summary>
		public virtual bool RecallPresetMaskFile(string foldername)
		{
			String filter = "Preset Mask File (*.mask)|*.mask";
			string initDirectory = GetDataDirectory(foldername);// data mask directory
			return RecallCustomStateFile(initDirectory, filter);
		}

		public bool DoRecallPresetMaskFile(string filename)
		{
			return DoRecallCustomStateFile(filename);
		}

		public virtual bool RecallEVMSetupFile(string foldername)
		{
			String filter = "EVM Setup File (*.evms)|*.evms";
			string initDirectory = GetDataDirectory(foldername);// evms directory
			return RecallCustomStateFile(initDirectory, filter);
		}

		public bool DoRecallEVMSetupFile(string filename)
		{
			return DoRecallCustomStateFile(filename);
		}

		/// <summary>
		/// Clears the remembered file name when the starting folder changes, so a name from another
		/// folder is not offered. For a state recall with no usable remembered name, the first
		/// *.state file in the folder is preselected. Directory.GetFiles gives no order guarantee,
		/// so which file comes first is not defined.
		/// </summary>
		private void SetupOpenFileDialog(string initialDirectory, string filter, bool state = false)
		{
			string oldInitialDirectory = _recallPresentation.InitialDirectory;
			_recallPresentation.InitialDirectory = initialDirectory;
			_recallPresentation.Filter = filter;
			_recallPresentation.CheckFileExists = true;
			_recallPresentation.CheckPathExists = true;

			if (oldInitialDirectory != initialDirectory)
			{
				_recallPresentation.FileName = string.Empty;
			}

			string fileName = _recallPresentation.FileName;

			if (state)
			{
				// Path.Combine leaves a rooted fileName unchanged, so both a bare name and a full
				// path are looked up correctly.
				if (string.IsNullOrEmpty(fileName)
					|| !File.Exists(Path.Combine(_recallPresentation.InitialDirectory, fileName)))
				{

					string extension = "*.state";
					if (filter.Contains(extension) && Directory.Exists(_recallPresentation.InitialDirectory))
					{
						string[] files = Directory.GetFiles(_recallPresentation.InitialDirectory, extension);
						if (files.Length > 0)
							_recallPresentation.FileName = files[0];
					}
				}
			}
		}

		protected virtual bool RecallCustomStateFile(string initialDirectory, string filter)
		{
			string currDir = System.Environment.CurrentDirectory;

			SetupOpenFileDialog(initialDirectory, filter);

			SaveRecallDialogResult result = _recallPresentation.ShowOpenDialog();

			if (result == SaveRecallDialogResult.OK)
			{
				if (DoRecallCustomStateFile(_recallPresentation.FileName))
				{
					ResetCurrentDirectory(_recallPresentation.FileName, currDir);
					return true;
				}
			}
			ResetCurrentDirectory(_recallPresentation.FileName, currDir);

			return false;
		}

		public bool DoRecallCustomStateFile(string filename)
		{
			if (_iac == null)
				return false;

			string message = _saResourceManager.GetMessage("SaveRecall.Recalling");
			_messageService.PostAdvisoryMsg(message);

			try
			{
				if (((ISaveRecall)_ism).RecallState(filename))
				{
					string file = Path.GetFileName(filename);
					message = _saResourceManager.GetMessage("SaveRecall.FileRecalled", file);
					_messageService.PostAdvisoryMsg(message);
					return true;
				}
				else
					return false;
			}
			catch (Exception e)
			{
				ExamineException(e);
				return false;
			}
		}
		#endregion // Preset recall

		#region Importing data

		/// <summary>
		///<para>Shows a dialog that imports data from a file specified by Save filter.</para>
		///<para>It returns the result of import.</para>
		///</summary>
		/// <param name="dataType">Specifies the type of the data to be imported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.
		///    </param>
		/// <remarks>
		/// <para>This function calls ShowImportDataFromFileDialog function internally.</para>
		/// <para>If you want to customize import data file dialog, override ShowImportDataFromFileDialog function and replace it.<br/>
		/// Or override this function and implement save dialog base functions.</para> 
		/// </remarks>
		public virtual bool ImportDataFromFile(DataContainerType dataType, int index)
		{
			IApplication iApp = _iac.CurrentApplication as IApplication;
			IDataSerializerContainer idsc = _ism as IDataSerializerContainer;

			IDataSerializer ids = idsc.FindDataSerializer(dataType);
			string currDir = System.Environment.CurrentDirectory;
			if (ids == null)
				return false;
			string filter;
			switch (dataType)
			{
				case DataContainerType.DataInputCorrection:
				case DataContainerType.MixerTable: 
					// Only DataInputCorrection with index 1 adds the legacy antenna filter. The
					// legacy filter must end in '|' for the appended pair to form its own entry.
					if (dataType == DataContainerType.DataInputCorrection && index == 1)
						filter = ids.ImportLegacyFileNameFilter + "Legacy Antenna Corrections (*.ant)|*.ant|";
					else
						filter = ids.ImportLegacyFileNameFilter;
					break;
				default:
					filter = ids.FileNameFilter;
					break;
			}
			// A file dialog refuses a filter that ends in '|', as the legacy filters do.
			return ShowImportDataFromFileDialog(dataType, index, filter.TrimEnd('|'));
		}

		/// <summary>
		/// <para>Shows a dialog that imports data from a file using the default methods.</para>
		/// </summary>
		/// <param name="dataType">Specifies the type of the data to be imported.</param>
		/// <param name="filter">Specifies required filter string.</param>
		/// <remarks>
		/// <para>This function displays trace data import dialog.</para>
		/// <para>It is designed for when trying to get the current parameter of state. If you want to recall state file, use RecallStateFromFile() function.</para>
		/// </remarks>
		public bool ShowImportDataFromFileDialog(DataContainerType dataType, string filter)
		{
			// Only lets the user pick a file: it stores the chosen path and filter index on the
			// serializer but imports nothing.
			IDataSerializerContainer idsc = _ism as IDataSerializerContainer;

			IDataSerializer ids = idsc.FindDataSerializer(dataType);
			string currDir = System.Environment.CurrentDirectory;
			string initialDir = GetDataDefaultDirectory(dataType,null);

			SetupOpenFileDialog(initialDir, filter);

			_recallPresentation.FilterIndex = ids.FilterIndex;
			_recallPresentation.Filter = filter;
			_recallPresentation.DataType = dataType;

			SaveRecallDialogResult result = _recallPresentation.ShowOpenDialog();

			if (result == SaveRecallDialogResult.OK)
			{
				ids.FilterIndex = _recallPresentation.FilterIndex;
				ids.LastFilePath = Path.GetFullPath(_recallPresentation.FileName);
				ResetCurrentDirectory(_recallPresentation.FileName, currDir);
				return true;
			}
			ResetCurrentDirectory(_recallPresentation.FileName, currDir);
			return false;
		}

		protected virtual bool ShowImportDataFromFileDialog(DataContainerType dataType, int index, string filter)
		{
			IApplication iApp = _iac.CurrentApplication as IApplication;
			IDataSerializerContainer idsc = _ism as IDataSerializerContainer;

			IDataSerializer ids = idsc.FindDataSerializer(dataType);
			string currDir = System.Environment.CurrentDirectory;
			string initialDir = GetDataDefaultDirectory(dataType, null);

			SetupOpenFileDialog(initialDir, filter);

			_recallPresentation.FilterIndex = ids.FilterIndex;
			_recallPresentation.Filter = filter;
			_recallPresentation.DataType = dataType;
			_recallPresentation.DataIndex = index;


			SaveRecallDialogResult result = _recallPresentation.ShowOpenDialog();

			if (result == SaveRecallDialogResult.OK)
			{
				ids.FilterIndex = _recallPresentation.FilterIndex;
				// The filter index is kept even if the import fails; LastFilePath is updated only
				// on success.
				if (this.DoImportDataFromFile(_recallPresentation.FileName, dataType, index))
				{
					ids.LastFilePath = Path.GetFullPath(_recallPresentation.FileName);
					ResetCurrentDirectory(_recallPresentation.FileName, currDir);
					return true;
				}
			}
			ResetCurrentDirectory(_recallPresentation.FileName, currDir);
			return false;
		}
		/// <summary>
		/// 	<para>Loads the specified data type's data from a file specified.</para>
		///		<para>It returns the result of loading.</para>
		/// </summary>
		///	<param name="filename">Specify the name of the file.</param>
		///	<param name="dataType">Specifies the type of the data to be imported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.    
		///     </param>
		/// <remarks>
		/// <para>If you want to recall to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoImportDataFromFile(string filename, DataContainerType dataType, int index)
		{
			return DoImportDataFromFile(filename, dataType, index, true);
		}

		/// <summary>
		/// 	<para>Loads the specified data type's data from a file specified.</para>
		///		<para>It returns the result of loading.</para>
		/// </summary>
		///	<param name="filename">Specify the name of the file.</param>
		///	<param name="dataType">Specify the type of the data to be imported.</param>
		/// <param name="index">
		///    Specify an index value; the meaning of value can change depending on dataType.
		///    Generally, data containers that can have instances (which are also known as slots)
		///    require a specific instance to be identified in order to be
		///    saved/recalled.  Data containers of that sort typically implement
		///    the IDataSerializerLegacyAdhoc or IDataSerializerNewAdhoc interface.
		///    For other data containers, this parameter may have no meaning and thus may
		///    not be used by the implementation of the Save function.
		///
		///    When called on a data type that caches numerous amounts of sweep
		///    data (an incomplete list of which includes SweepData, MeasData,
		///    PowerStripe, Spectrogram, Demodulation and Mask), index is used to
		///    specify what portion of the measurement should be serialized and saved.
		///    Valid values for index in this context include -1 (save the entire
		///    measurement) and 0...N-1 (save a particular stripe, chunk or
		///    demodulation slot or mask instance, etc.). If index = 0, the mask setup
		///    is exported - otherwise the sweep list for the specfied ('index-1')
		///    mask instance is exported.    
		///    </param>
		/// <param name="showAdvisories">
		///    True to show advisories (at advisory level of the IMessageService), false
		///    to keep advisories internal.
		///    </param>
		/// <remarks>
		/// <para>If you want to recall to USB device, you can use GetUsbMassStorageDevicePath function.</para>
		/// </remarks>
		/// <seealso cref="Agilent.SA.Utils.SaveRecallHelper.GetUsbMassStorageDevicePath"></seealso>
		public bool DoImportDataFromFile(string filename, DataContainerType dataType, int index,
										 bool showAdvisories)
		{
			// Same culture rule as DoExportDataToFile: captured before the null check, then
			// restored on the exception path and at the end. The popup is cleared in finally
			// whether or not the import worked.
			CultureInfo origCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

			if (_iac == null)
				return false;

			System.Threading.Thread.CurrentThread.CurrentCulture = EnglishUS;

			// Display an advisory.
			string message = _saResourceManager.GetMessage("SaveRecall.Recalling");
			if (showAdvisories)
			{
				_messageService.PostAdvisoryMsg(message);
				_messageService.PostPopupAdvisoryMsg(message);
			}

			bool isSucceed;
			List<IRecallWarning> warnings = new List<IRecallWarning>();
			try
			{
				isSucceed = ((ISaveRecall)_ism).ImportData(filename, dataType, index, warnings);
			}
			catch (Exception e)
			{
				ExamineException(e);
				System.Threading.Thread.CurrentThread.CurrentCulture = origCultureInfo;
				return false;
			}
			finally
			{
				_messageService.ClearPopupAdvisoryMsg();
			}

			if (isSucceed)
			{
				string file = Path.GetFileName(filename);
				// Each warning posts its own message, made of the "file recalled" text followed by
				// the warning. The plain advisory is posted only when there are no warnings, and a
				// false result posts nothing.
				if (warnings.Count > 0)
				{
					foreach (var w in warnings)
					{
						message = _saResourceManager.GetMessage("SaveRecall.FileRecalled", file) + " " + w.WarningMessage;
						_messageService.PostWarningMsg(w.StatusNumber, message);
					}
					warnings.Clear();
				}
				else
				{
					message = _saResourceManager.GetMessage("SaveRecall.FileRecalled", file);
					_messageService.PostAdvisoryMsg(message);
				}
			}

			System.Threading.Thread.CurrentThread.CurrentCulture = origCultureInfo;

			return isSucceed;
		}
		#endregion

		#region IDisposable メンバ

		/// <summary>
		/// Subclasses release their resources in Dispose(bool); the finalizer is suppressed once
		/// that has run.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		#endregion

		#region Save Waveform Sequence
		public bool SaveWaveformSequence(string directory, string filename)
		{
			
			string prefix;
			int auto_number;
			string currDir = System.Environment.CurrentDirectory;

			IApplication iApp = _iac.CurrentApplication as IApplication;

			if (iApp != null && iApp.LastStatePath != null)
			{
				prefix = GetFilePrefix(iApp.LastStatePath);
				auto_number = DataSerializerBase.GetNextFileNumber(iApp.LastStatePath);
			}
			else 
			{
				prefix = SPREADSHEET_FOR_WAVEFORM_SEQUENCE;
				auto_number = 0;
			}

			// An unknown folder falls back to the default waveform sequence folder, created if
			// missing; an existing folder is used as given.
			if (!Directory.Exists(directory))
			{
				directory = WaveformSequenceDefaultDirectory;
				if (!Directory.Exists(directory))
				Directory.CreateDirectory(directory);
			}
			
			return ShowSaveWaveformSequenceDialog(prefix, filename, directory, auto_number);
		}

		protected virtual bool ShowSaveWaveformSequenceDialog(string prefix, string filename, string directory, int auto_number)
        {
            bool saved = false;
			string currDir = System.Environment.CurrentDirectory;
			IApplication iApp = _iac.CurrentApplication as IApplication;

			_savePresentation.Prefix = prefix;
			_savePresentation.RestoreDirectory = false;

			_savePresentation.Filter = "(*.seq)|*.seq|All (*.*)|*.*";
			_savePresentation.FileExtension = "seq";
			_savePresentation.DefaultExt = "seq";

			// Only the empty string asks the dialog for an automatic name; null goes through as
			// the file name.
			if (filename == "")
			{
				_savePresentation.GenerateAutoFileName = true;
			}
			else
			{
				_savePresentation.GenerateAutoFileName = false;
				_savePresentation.FileName = filename;
			}
			
			_savePresentation.InitialDirectory = directory;
			_savePresentation.AutoFilenameStartNumber = auto_number;

			

			SaveRecallDialogResult result = _savePresentation.ShowSaveDialog();

			//save into file
			if (result == SaveRecallDialogResult.OK)
			{
				string fileNameActual = _savePresentation.FileName;
   
                IInternalSourceCtrl ics = InstrumentServiceProvider.GetService<IInternalSourceCtrl>();
                // Exceptions from SaveWfmSequence are not caught here; saved becomes true once the
                // call returns.
                ics.SaveWfmSequence(fileNameActual);
                saved = true;
			}
			ResetCurrentDirectory(_savePresentation.FileName, currDir);
            return saved;

		}
		#endregion

		/// <summary>
		/// Puts the current directory back only for files on removable drives; for any other path
		/// the directory left by the dialog stays in place.
		/// </summary>
		public static void ResetCurrentDirectory(string fileandpath, string currDir)
		{
			if (IsPathOnRemovableDrive(fileandpath))
				Environment.CurrentDirectory = currDir;
		}

		public static bool IsPathOnRemovableDrive(string fileandpath)
		{
			bool isRemovable = false;

			if (string.IsNullOrEmpty(fileandpath))
				return isRemovable;

			var drives = DriveInfo.GetDrives();

			// Skip paths that start with a backslash, such as network shares
			if (!fileandpath.StartsWith("\\"))
			{
				// GetPathRoot of "E:\data\a.png" is "E:\", which matches the name "E:\" of a
				// removable drive.
				var pathonly = Path.GetPathRoot(fileandpath);

				foreach (var d in drives)
				{
					if (d.DriveType == DriveType.Removable && d.Name.Contains(pathonly))
					{
						isRemovable = true;
						break;
					}
				}
			}

			return isRemovable;
		}
	}
}
