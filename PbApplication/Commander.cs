using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using Briradex.QualeNo.State;
using PbCore;
using Qualeno.DataSource.ProjectData;

namespace PbApplication
{
    /// <summary>
    /// Project jobs shared by the screens (App.Commander): the save prompt when a window closes, opening a
    /// project file into the preview, and the events around the making of the timeline
    /// </summary>
    public class Commander
    {
        #region Events

        /// <summary>
        /// The timeline is about to be made again (the preview releases the old one)
        /// </summary>
        public event EventHandler BeforeMakeTimeline;

        /// <summary>
        /// The timeline has been made
        /// </summary>
        public event EventHandler TimelineMaked;

        #endregion

        #region Public

        /// <summary>
        /// Raised by the timeline making before it starts
        /// </summary>
        public void RaiseBeforeMakeTimeline()
        {
            // The handler is copied to a local first, so a listener removed on another thread
            // between the null test and the call cannot leave a null delegate to be invoked.
            EventHandler handler = BeforeMakeTimeline;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised by the timeline making once it has finished
        /// </summary>
        public void RaiseTimelineMaked()
        {
            EventHandler handler = TimelineMaked;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Asks to save a project that holds materials and is changed or was never saved, and saves it;
        /// cancels the closing when the user cancels the box or the save dialog
        /// </summary>
        /// <returns>the answer of the box; None when nothing was asked</returns>
        public MessageBoxResult ClosingWindowHandler(CancelEventArgs e)
        {
            // Nothing is asked when there is no project, it holds no materials, or it is neither
            // changed nor never saved; None then lets the closing go on.
            if (null == PbProjectMgr.CurrentProject || 0 == PbProjectMgr.CurrentProject.MaterialNum ||
                !(PbProjectMgr.IsChanged || PbProjectMgr.IsNeverSaved))
            {
                return MessageBoxResult.None;
            }

            IMessageBoxParent parent = Application.Current.MainWindow as IMessageBoxParent;
            MessageBoxResult result = PbMessageBox.ShowSaveProjectInfo(parent);
            // A cancelled save dialog turns Yes into Cancel, so the window stays open instead of
            // closing without the save the user asked for.
            if (MessageBoxResult.Yes == result && !SaveProject(parent))
            {
                result = MessageBoxResult.Cancel;
            }
            if (MessageBoxResult.Cancel == result)
            {
                e.Cancel = true;
            }
            return result;
        }

        /// <summary>
        /// Lets the user choose a project file and opens it in the preview
        /// </summary>
        public void SelectAndLoadProjectFile(Window owner)
        {
            IMessageBoxParent parent = owner as IMessageBoxParent;
            IOpenFileDialog dialog = OpenFileDialogManager.GetProjectFileSelectDialog(null == parent ? IntPtr.Zero : parent.Handle);
            // The file is chosen before the save question; the throwaway CancelEventArgs is not
            // read, only a Cancel answer keeps the current project.
            if (VistaFileDialogResualt.OK == dialog.Show() && 0 < dialog.FileNames.Count
                && MessageBoxResult.Cancel != ClosingWindowHandler(new CancelEventArgs()))
            {
                // Only the first of the chosen file names is opened.
                OpenProject((string)dialog.FileNames[0], false, owner);
            }

            // the material window stopped taking drops for the opening (MaterialDlg.OnOpenProject): it takes them again
            // when it is still shown (once closed it has no material area)
            Briradex.QualeNo.Dialog.Material.MaterialDlg materialDlg = owner as Briradex.QualeNo.Dialog.Material.MaterialDlg;
            if (null != materialDlg)
            {
                materialDlg.SetMaterialDragFlag(true);
            }
        }

        /// <summary>
        /// Loads the project (its materials go to the tray) and goes on to the preview: with the timeline the project
        /// file holds, else through the making of the timeline; when that fails the state of the window still shown is kept
        /// </summary>
        /// <returns>whether the preview (or the timeline making) started</returns>
        internal bool OpenProject(string fileName, bool isTempProject, Window owner)
        {
            if (!LoadProject(fileName, owner as IMessageBoxParent))
            {
                return false;
            }
            // The file's own timeline is used only when both hold; otherwise the timeline is made
            // again below.
            PbProjectMgr.IsLoadingProjectHasTimeline = PbProjectMgr.IsTimelineMaked && PbProjectMgr.CheckHasTimeline(fileName);

            // The state before loading is kept so a failed timeline making can put it back.
            AppState state = StateManager.CurrentState;
            StateManager.SetState(AppState.asLoadProject);
            PbSourceMgr.ClearOldCollection();
            if (PbProjectMgr.IsLoadingProjectHasTimeline)
            {
                // a preview shown closes in this change as if the user closed it (save question, asClose): the loaded
                // project is not temporary until then, and the state is the new preview's again
                PbProjectMgr.CurrentMovieLength = (long)PbProjectMgr.CurrentProject.TimelineObject.TimeLength;
                PbProjectMgr.IsTempProject = false;
                StateManager.SetState(AppState.asPreview);
                StateManager.CurrentState = AppState.asPreview;
                PbProjectMgr.IsTempProject = isTempProject;
                return true;
            }
            PbProjectMgr.IsTempProject = isTempProject;
            StateManager.SetState(AppState.asMakeTimeline);
            // Only CurrentState is put back on failure; SetState is not called again.
            if (!PbProjectMgr.IsMakeTimelineOK)
            {
                StateManager.CurrentState = state;
            }
            return PbProjectMgr.IsMakeTimelineOK;
        }

        #endregion

        #region Private

        /// <summary>
        /// Loads the project file; on success the tray holds the project's materials
        /// </summary>
        private static bool LoadProject(string fileName, IMessageBoxParent parent)
        {
            // A true answer from the begin event stops the load, and the end event is then not
            // raised.
            if (PbProjectMgr.RaiseProjectLoadedBegin())
            {
                return false;
            }

            List<IMaterial> materials = new List<IMaterial>();
            ErrorMessager track = PbProjectMgr.CreateProjectTrack();
            track.MessageParent = parent;
            // Materials are gathered in the order the load reports them; that order becomes the
            // tray order.
            track.LoadEvent.OnLoadMaterial += delegate(object sender, IMaterial material) { materials.Add(material); };
            LoadProjectErrorEventHander onError = delegate(LoadProjectErrorEventArgs e) { ErrorCase.ShowErrorMessage(e.FacadeException.ErrorID, parent); };

            IProject oldProject = PbProjectMgr.CurrentProject;
            // The error box handler is registered for this one load only.
            PbProjectMgr.RegisteProjectLoadErrorEvent(onError);
            PbProjectMgr.LoadProject(fileName, track);
            PbProjectMgr.UnRegisteProjectLoadErrorEvent(onError);

            // Success needs a new project object: a load that leaves the old project or none
            // counts as failure.
            bool success = (null != PbProjectMgr.CurrentProject && oldProject != PbProjectMgr.CurrentProject);
            if (success)
            {
                // The tray is cleared only on success, so a failed load keeps the old materials.
                PbMaterialMgr.ClearMaterial();
                AttachImageTaskCommand command = new AttachImageTaskCommand();
                command.TaskWorking += OnAttachImage;
                foreach (MaterialAdvanceBase materialAdvance in LoadTrayItems(materials))
                {
                    // A slot no report filled stays null and is left out of the tray.
                    if (null != materialAdvance)
                    {
                        PbMaterialMgr.GetMaterialCollection().Add(materialAdvance);
                        command.AttachImageMaterialList.Add(materialAdvance);
                    }
                }
                ThreadTaskManager.Instance.AddCommand(command);
            }
            // The end event is raised on success and failure alike.
            PbProjectMgr.RaiseProjectLoadedEnd(success);
            return success;
        }

        /// <summary>
        /// The tray items of the loaded materials, in their order, made by LoadProjectMaterialTaskCommand; it is run here
        /// and not queued, since a queued task ahead of it may wait for this thread
        /// </summary>
        private static MaterialAdvanceBase[] LoadTrayItems(List<IMaterial> materials)
        {
            MaterialAdvanceBase[] items = new MaterialAdvanceBase[materials.Count];
            // With no materials the command is never run, since nothing would ever set its wait
            // handle.
            if (0 == materials.Count)
            {
                return items;
            }
            int reported = 0;
            LoadProjectMaterialTaskCommand command = new LoadProjectMaterialTaskCommand(materials.Count);
            command.TaskWorking += delegate(object sender, TaskWorkingEventArgs e)
            {
                // each material is reported on a thread of its own: the last one tells the wait to end
                LoadProjectMaterialWorkingEventArgs arg = (LoadProjectMaterialWorkingEventArgs)e;
                // AddedMaterialCount is taken as a 1-based slot: the third reported material goes
                // to items[2].
                items[arg.AddedMaterialCount - 1] = arg.Material;
                // Interlocked keeps two reports at once from both missing the last count; with 3
                // materials only the call that brings the count to 3 sets the handle.
                if (arg.MaterialCount == Interlocked.Increment(ref reported))
                {
                    command.WaitHandle.Set();
                }
            };
            foreach (IMaterial material in materials)
            {
                command.AddMaterial(material);
            }
            command.Execute();
            command.WaitHandle.WaitOne();
            return items;
        }

        /// <summary>
        /// A loaded material's tray picture is ready (on the task's thread: set on the program's thread)
        /// </summary>
        private static void OnAttachImage(object sender, TaskWorkingEventArgs e)
        {
            AttachImageTaskWorkingEventArgs arg = (AttachImageTaskWorkingEventArgs)e;
            // BeginInvoke does not wait, so the task's thread goes on while the picture is set
            // later.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate { arg.Material.ThumbnailImage = arg.ImageSource; }));
        }

        /// <summary>
        /// Saves the project to its file, or to a file chosen in the save dialog when it was never saved
        /// </summary>
        /// <returns>false when the save dialog was cancelled</returns>
        private static bool SaveProject(IMessageBoxParent parent)
        {
            IntPtr hwnd = (null == parent) ? IntPtr.Zero : parent.Handle;
            // A project saved before goes back to its own file without a dialog.
            string fileName = PbProjectMgr.CurrentProject.Filename;
            if (PbProjectMgr.IsNeverSaved)
            {
                ISaveFileDialog dialog = OpenFileDialogManager.GetProjectFileSaveDialog(hwnd, PbProjectMgr.ProjectIndex);
                if (VistaFileDialogResualt.OK != dialog.Show())
                {
                    return false;
                }
                fileName = dialog.SaveFileName;
            }

            // Only a cancelled dialog gives false; after any save call true is returned.
            PbProjectMgr.SaveProject(fileName, false, hwnd);
            return true;
        }

        #endregion
    }
}
