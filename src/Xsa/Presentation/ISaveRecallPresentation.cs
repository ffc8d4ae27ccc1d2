namespace Xsa.Presentation
{
    /// <summary>
    /// Interface to wait until prior UI actions are complete.
    /// </summary>
    public interface IPriorUiActionsComplete
    {
        /// <summary>
        /// Waits for prior UI actions to complete.
        /// </summary>
        /// <param name="timeout">Timeout of the wait.</param>
        /// <returns>True if the prior UI actions completed.</returns>
        bool WaitForPriorUiActions(int timeout);
    }

    /// <summary>
    /// Interface of the recall dialog presentation.
    /// </summary>
    public interface IRecallPresentation : IPriorUiActionsComplete
    {
        /// <summary>
        /// Shows the open dialog.
        /// </summary>
        SaveRecallDialogResult ShowOpenDialog();

        /// <summary>
        /// Gets/Sets the file name.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets/Sets the filter index.
        /// </summary>
        int FilterIndex { get; set; }

        /// <summary>
        /// Gets/Sets the initial directory.
        /// </summary>
        string InitialDirectory { get; set; }

        /// <summary>
        /// Gets/Sets whether the file must exist.
        /// </summary>
        bool CheckFileExists { get; set; }

        /// <summary>
        /// Gets/Sets whether the path must exist.
        /// </summary>
        bool CheckPathExists { get; set; }

        /// <summary>
        /// Gets/Sets the file filter.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Gets/Sets the type of data to recall.
        /// </summary>
        Agilent.SA.Serialize.DataContainerType DataType { get; set; }

        /// <summary>
        /// Gets/Sets the index of data to recall.
        /// </summary>
        int DataIndex { get; set; }
    }

    /// <summary>
    /// Interface of the save dialog presentation.
    /// </summary>
    public interface ISavePresentation : IPriorUiActionsComplete
    {
        /// <summary>
        /// Shows the save dialog.
        /// </summary>
        SaveRecallDialogResult ShowSaveDialog();

        /// <summary>
        /// Gets/Sets the state.
        /// </summary>
        bool State { get; set; }

        /// <summary>
        /// Gets/Sets the file name prefix.
        /// </summary>
        string Prefix { get; set; }

        /// <summary>
        /// Gets/Sets the directory.
        /// </summary>
        string Dir { get; set; }

        /// <summary>
        /// Gets/Sets the start number of the automatic file name.
        /// </summary>
        int AutoFilenameStartNumber { get; set; }

        /// <summary>
        /// Gets/Sets the file name.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Gets/Sets the filter index.
        /// </summary>
        int FilterIndex { get; set; }

        /// <summary>
        /// Gets/Sets the file filter.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Gets/Sets the default extension.
        /// </summary>
        string DefaultExt { get; set; }

        /// <summary>
        /// Gets/Sets the file extension.
        /// </summary>
        string FileExtension { get; set; }

        /// <summary>
        /// Gets/Sets the initial directory.
        /// </summary>
        string InitialDirectory { get; set; }

        /// <summary>
        /// Gets/Sets whether the directory is restored.
        /// </summary>
        bool RestoreDirectory { get; set; }

        /// <summary>
        /// Gets/Sets the type of data to save.
        /// </summary>
        Agilent.SA.Serialize.DataContainerType DataTye { get; set; }

        /// <summary>
        /// Gets/Sets the index of data to save.
        /// </summary>
        int DataIndex { get; set; }

        /// <summary>
        /// Gets/Sets whether a file name is generated automatically.
        /// </summary>
        bool GenerateAutoFileName { get; set; }

        /// <summary>
        /// Shows the saving state.
        /// </summary>
        void ShowSavingState();

        /// <summary>
        /// Clears the saving state.
        /// </summary>
        void ClearSavingState();
    }

    /// <summary>
    /// Result of the save or recall dialog.
    /// </summary>
    public enum SaveRecallDialogResult
    {
        /// <summary>Dialog confirmed</summary>
        OK = 0,
        /// <summary>Dialog cancelled</summary>
        Cancel = 1
    }
}
