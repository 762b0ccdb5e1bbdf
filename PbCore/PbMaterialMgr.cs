/*
 * Holds the static, shared state of the material pool: the main material list, a second list
 * filled by the Iexplore calls, the item being previewed, thumbnail caches, filter conditions and
 * a table of expanded animations. Materials enter through AddMaterial and AddIexploreMaterial,
 * which ask the engine facade to create them and wrap each result with MaterialAdvanceFactory.
 * RemoveMaterial and RemoveIexploreMaterial call the engine before removing from the local list.
 * Navigation asks MaterialIndexManager for a neighbour, stores it as the current play item and
 * raises CurrentMaterialChanged. Every MaterialIndexManager call receives the control given to
 * BindingItemsControl, and GetMaterialPlay writes into the border given to BindPlayWindow, so both
 * bindings belong before navigation and playback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;
using Qualeno.EngineFacade;
using DS = Qualeno.DataSource;


namespace PbCore
{
    /// <summary>
    /// Every member is static, so the whole application shares one pool, one current play item and
    /// one set of filter conditions through this class.
    /// </summary>
    public class PbMaterialMgr : PbManagerBase
    {

        /// <summary>
        /// Set by GetMaterialPlay from the preview operator's ViewWindow and returned by
        /// GetPlayWindow. Nothing in this class clears it, so after ReleasePlayWindow it still
        /// holds the last window.
        /// </summary>
        private static PreviewWindow m_previewWindow = null;

        /// <summary>
        /// Raised by OnFilterItemCountChanged with the size of m_FilterCollection and a flag that
        /// is true only when ResetFilterItem emptied the list.
        /// </summary>
        private static event FilterItemCountChangedEventHandler FilterItemCountChanged;
        private static event ViewModeChangedEventHandler ViewModeChanged;

        /// <summary>
        /// Copied from MaterialSortManager after each call to the path-based SortMaterial overload;
        /// the other overload leaves it as it was.
        /// </summary>
        public static ListCollectionView lcvSortMaterialCollection = null;

        /// <summary>
        /// Static field initializers run before the static constructor body, so the 0 that
        /// m_ExtendInterval is declared with is overwritten here by the stored environment value.
        /// SetExtendInternal compares new values against this one.
        /// </summary>
        static PbMaterialMgr()
        {
            m_ExtendInterval = PBEnvironment.AnimationExtendInterval;
        }

        private const ulong MSEC_TO_SEC = 1000;

        // 縮圖最大值常數
        private const uint THUMBNAIL_MAX_WIDTH = 226;
        /// <summary>
        /// The 226 by 128 bounds go to the engine wherever a small thumbnail is requested:
        /// AttachImageNotInCollection, GetSamuraiImage and the animation expansion in
        /// ExtendOneAnimation.
        /// </summary>
        private const uint THUMBNAIL_MAX_HEIGHT = 128;
        /// <summary>
        /// The frame passed to the full-size ObtainImage calls for still pictures, so those calls
        /// always ask for frame 0.
        /// </summary>
        private const uint THUMBNAIL_FRAME_DEFAULT = 0;

        /// <summary>
        /// Raised only by the four Move methods, after m_CurrentPlayMaterial has been changed.
        /// SetCurrentPlayMaterial alone does not raise it.
        /// </summary>
        private static event CurrentMaterialChangedEventHandler m_CurrentMaterialChanged;
        /// <summary>
        /// Raised by SetExtendInternal, and only when the interval actually changes.
        /// </summary>
        private static event ExtendIntervalChangedEventHandler ExtendIntervalChanged;

        /// <summary>
        /// Mirrors PBEnvironment.AnimationExtendInterval. SetExtendInternal updates both together,
        /// while GetExtendInternal reads the environment value instead of this field.
        /// </summary>
        private static ulong m_ExtendInterval = 0;
        /// <summary>
        /// The container that GetMaterialPlay fills with the preview operator's window and that
        /// ReleasePlayWindow hands back to PbPreviewMgr.
        /// </summary>
        private static Border m_playBorder = null;

        // 素材集合
        private static MaterialAdvanceCollection m_MaterialCollection = new MaterialAdvanceCollection();
        /// <summary>
        /// Public and null until GetIexploreMaterialCollection first runs. RemoveMaterialByName,
        /// RemoveIexploreMaterial and GetCurrentMaterialLeftTray use the field directly, so they
        /// depend on that call having happened.
        /// </summary>
        public static MaterialAdvanceCollection m_IexploreMaterialCollection = null;

        // 當前使用的集合
        private static MaterialAdvanceCollection m_CurrentUseCollection = m_MaterialCollection;

        // 篩選後的集合
        private static MaterialAdvanceCollection m_FilterCollection = null;

        // 當前正在播放的素材
        private static IMaterialAdvanceBase m_CurrentPlayMaterial = null;

        // 是否展開動畫的記錄表
        private static Hashtable m_expandHashtable = new Hashtable();

        /// <summary>
        /// Only stored and returned through SetIsExporterAddMaterial and CheckExporterAddMaterial;
        /// no other code here reads it.
        /// </summary>
        private static bool m_IsExporterAddMaterial = false;

        // User選取的POI Condition
        private static int m_PeopleCondition = 0;

        // User選取的POU Condition
        private static int m_SoundCondition = 0;

        /// <summary>
        /// One of the six conditions that GetIsAllConditionClear tests. ClearAllCondition resets
        /// all six, and the filter list is kept only while at least one of them is set.
        /// </summary>
        private static bool m_FilterToAnimation = false;

        private static bool m_FilterToStill = false;

        private static bool m_FilterToBadshot = false;

        private static bool m_FilterToSmile = false;

        public static bool m_IsBackToProject = false;

        /// <summary>
        /// 繫結物件
        /// </summary>
        private static ItemsControl m_UIBindControl = null;

        /// <summary>
        /// Thumbnails
        /// </summary>
        private static Dictionary<string, ImageSource> m_FileThumbnails = null;

        /// <summary>
        /// 背景音樂的Bitmap
        /// </summary>
        private static Dictionary<string, BitmapSource> m_BGMThumbnails = null;

        /// <summary>
        /// 得到素材集合
        /// </summary>
        /// <returns></returns>
        public static MaterialAdvanceCollection GetMaterialCollection()
        {
            // Returns the one shared instance and creates it only when the field is null. Callers
            // and bindings therefore keep working on the same list across calls.
            if (m_MaterialCollection == null)
                m_MaterialCollection = new MaterialAdvanceCollection();

            return m_MaterialCollection;
        }

        /// <summary>
        /// 得到LuckyExplorer素材集合
        /// </summary>
        /// <returns></returns>
        public static MaterialAdvanceCollection GetIexploreMaterialCollection()
        {
            // The list is created on first request. Until then the public field is null for any
            // code that reads it directly.
            if (m_IexploreMaterialCollection == null)
                m_IexploreMaterialCollection = new MaterialAdvanceCollection();

            return m_IexploreMaterialCollection;
        }

        /// <summary>
        /// 獲得Thumbnails
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, ImageSource> GetFileThumbnails()
        {
            // Cache keyed by file path. GetCurrentStillPicturePreview overwrites an entry with
            // null on failure instead of removing it, so ContainsKey can be true while the stored
            // value is null.
            if (m_FileThumbnails == null)
                m_FileThumbnails = new Dictionary<string, ImageSource>();

            return m_FileThumbnails;
        }

        /// <summary>
        /// 獲得背景音樂的Bitmap
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, BitmapSource> GetBGMThumbnails()
        {
            // Created on first use, the same way as the file thumbnail cache.
            if (m_BGMThumbnails == null)
                m_BGMThumbnails = new Dictionary<string, BitmapSource>();

            return m_BGMThumbnails;
        }

        /// <summary>
        /// 綁定控件顯示素材縮圖
        /// </summary>
        /// <param name="itemsControl"></param>
        public static void BindingItemsControl(ItemsControl itemsControl)
        {
            // The control stored here is passed to every MaterialIndexManager call in the
            // navigation and Beyond checks, so it has to be bound before those run.
            m_UIBindControl = itemsControl;
        }

        /// <summary>
        /// 預覽結束,重置
        /// </summary>
        public static void PreviewOverReset()
        {
            // m_CurrentPlayMaterial is dereferenced with no null check, so a play item must have
            // been set. Its Filename is what the engine receives to pick the preview to destroy.
            PbManagerBase.Instance.EngineFacade.DestroyPreview(m_CurrentPlayMaterial.Filename);
        }

        /// <summary>
        /// 預覽開始
        /// </summary>
        public static void PreviewStart()
        {
            // Walks only the main list. The interface test here catches any IStillPicture, while
            // CurrentMaterialIsStill tests the concrete StillPicture class.
            foreach (IMaterialAdvanceBase temp in m_MaterialCollection)
            {
                if (temp is IStillPicture)
                {
                    ((IStillPicture)temp).PreviewStart();
                }
            }
        }

        /// <summary>
        /// 設置當前播放的素材
        /// </summary>
        /// <param name="material"></param>
        public static void SetCurrentPlayMaterial(IMaterialAdvanceBase material)
        {
            // Only replaces the reference. It neither raises CurrentMaterialChanged nor changes
            // which collection the *Material navigation methods use.
            m_CurrentPlayMaterial = material;
        }

        /// <summary>
        /// 綁定播放區
        /// </summary>
        /// <param name="playBorder"></param>
        public static void BindPlayWindow(Border playBorder)
        {
            m_playBorder = playBorder;
        }

        /// <summary>
        /// 判斷當前播放的素材是否爲靜態素材
        /// </summary>
        /// <returns></returns>
        private static bool CurrentMaterialIsStill()
        {
            // Uses a concrete type test, so an item that implements IStillPicture through some
            // other class reports false here. A null current item also gives false.
            bool b = false;

            if (m_CurrentPlayMaterial is StillPicture)
                b = true;

            return b;
        }

        /// <summary>
        /// 移動下一個
        /// </summary>
        public static IMaterialAdvanceBase MoveNext(out bool IsStillPicture, out bool NextIsBeyond)
        {
            // Steps forward in m_MaterialCollection no matter which collection GetCurrentMaterial
            // or GetCurrentMaterialLeftTray last selected. MoveNextMaterial is the variant that
            // follows that selection.
            int index = -1;

            // The return value indexes m_MaterialCollection and picks the new item. The out index
            // is a separate number that only reaches listeners through the event args.
            int materialIndex = MaterialIndexManager.GetMaterialNextIndex(m_UIBindControl, m_MaterialCollection, m_CurrentPlayMaterial,
                out index);

            // A result of -1 means there is no next item. The current item stays the same, no
            // event is raised, and the caller gets null with NextIsBeyond set to true.
            if (materialIndex == -1)
            {
                IsStillPicture = false;
                NextIsBeyond = true;
                return null;
            }

            SetCurrentPlayMaterial(m_MaterialCollection[materialIndex]);
            IsStillPicture = CurrentMaterialIsStill();
            // The Beyond flag is computed for the item that has just become current, not for the
            // one the caller started from.
            NextIsBeyond = MaterialIndexManager.CheckNextIsBeyond(m_UIBindControl, m_MaterialCollection, m_CurrentPlayMaterial);

            // The event is raised after m_CurrentPlayMaterial is updated, so handlers that read
            // the current material see the new item.
            OnCurrentMaterialChanged(new CurrentMaterialChangedEventArgs(index, m_CurrentPlayMaterial, ChangedOption.Next));

            return m_CurrentPlayMaterial;
        }

        /// <summary>
        /// 移動前一個
        /// </summary>
        public static IMaterialAdvanceBase MovePrev(out bool IsStillPicture, out bool PrevIsBeyond)
        {
            // Mirror of MoveNext that steps backward through m_MaterialCollection and raises the
            // event with ChangedOption.Prev.
            int index = -1;

            int materialIndex = MaterialIndexManager.GetMaterialPrevIndex(m_UIBindControl, m_MaterialCollection, m_CurrentPlayMaterial,
                out index);

            if (materialIndex == -1)
            {
                IsStillPicture = false;
                PrevIsBeyond = true;
                return null;
            }

            SetCurrentPlayMaterial(m_MaterialCollection[materialIndex]);
            IsStillPicture = CurrentMaterialIsStill();
            PrevIsBeyond = MaterialIndexManager.CheckPrevIsBeyond(m_UIBindControl, m_MaterialCollection, m_CurrentPlayMaterial);

            OnCurrentMaterialChanged(new CurrentMaterialChangedEventArgs(index, m_CurrentPlayMaterial, ChangedOption.Prev));

            return m_CurrentPlayMaterial;
        }

        /// <summary>
        /// 移動下一個素材
        /// </summary>
        public static IMaterialAdvanceBase MoveNextMaterial(out bool IsStillPicture, out bool NextIsBeyond)
        {
            // Same steps as MoveNext, but on m_CurrentUseCollection. After
            // GetCurrentMaterialLeftTray it walks the Iexplore list, and after GetCurrentMaterial
            // it walks the main list.
            int index = -1;

            int materialIndex = MaterialIndexManager.GetMaterialNextIndex(m_UIBindControl, m_CurrentUseCollection, m_CurrentPlayMaterial,
                out index);

            if (materialIndex == -1)
            {
                IsStillPicture = false;
                NextIsBeyond = true;
                return null;
            }

            SetCurrentPlayMaterial(m_CurrentUseCollection[materialIndex]);
            IsStillPicture = CurrentMaterialIsStill();
            NextIsBeyond = MaterialIndexManager.CheckNextIsBeyond(m_UIBindControl, m_CurrentUseCollection, m_CurrentPlayMaterial);

            OnCurrentMaterialChanged(new CurrentMaterialChangedEventArgs(index, m_CurrentPlayMaterial, ChangedOption.Next));

            return m_CurrentPlayMaterial;
        }

        /// <summary>
        /// 移動前一個素材
        /// </summary>
        public static IMaterialAdvanceBase MovePrevMaterial(out bool IsStillPicture, out bool PrevIsBeyond)
        {
            // Backward counterpart of MoveNextMaterial, on whichever collection was last selected.
            int index = -1;

            int materialIndex = MaterialIndexManager.GetMaterialPrevIndex(m_UIBindControl, m_CurrentUseCollection, m_CurrentPlayMaterial,
                out index);

            if (materialIndex == -1)
            {
                IsStillPicture = false;
                PrevIsBeyond = true;
                return null;
            }

            SetCurrentPlayMaterial(m_CurrentUseCollection[materialIndex]);
            IsStillPicture = CurrentMaterialIsStill();
            PrevIsBeyond = MaterialIndexManager.CheckPrevIsBeyond(m_UIBindControl, m_CurrentUseCollection, m_CurrentPlayMaterial);

            OnCurrentMaterialChanged(new CurrentMaterialChangedEventArgs(index, m_CurrentPlayMaterial, ChangedOption.Prev));

            return m_CurrentPlayMaterial;
        }

        /// <summary>
        /// Looks at the next item without moving to it. The current play item, the collection
        /// choice and the event all stay untouched, and null means there is no next item.
        /// </summary>
        public static IMaterialAdvanceBase GetNextMaterial(out bool isStillPicture)
        {
            int index = -1;
            isStillPicture = false;

            int materialIndex = MaterialIndexManager.GetMaterialNextIndex(m_UIBindControl, m_CurrentUseCollection, m_CurrentPlayMaterial,
                out index);

            if (materialIndex == -1)
            {
                return null;
            }

            // Same concrete StillPicture test as CurrentMaterialIsStill, applied to the candidate
            // item rather than the current one.
            isStillPicture = m_CurrentUseCollection[materialIndex] is StillPicture ? true : false;

            return m_CurrentUseCollection[materialIndex];
        }

        /// <summary>
        /// Looks at the previous item without moving to it, under the same rules as
        /// GetNextMaterial.
        /// </summary>
        public static IMaterialAdvanceBase GetPrevMaterial(out bool isStillPicture)
        {
            int index = -1;
            isStillPicture = false;

            int materialIndex = MaterialIndexManager.GetMaterialPrevIndex(m_UIBindControl, m_CurrentUseCollection, m_CurrentPlayMaterial,
                out index);

            if (materialIndex == -1)
            {
                return null;
            }

            isStillPicture = m_CurrentUseCollection[materialIndex] is StillPicture ? true : false;

            return m_CurrentUseCollection[materialIndex];
        }

        /// <summary>
        /// Removes one entry from the Iexplore list by file name. Unlike RemoveIexploreMaterial, it
        /// does not tell the engine.
        /// </summary>
        public static void RemoveMaterialByName(string Filename)
        {
            int i = 0;
            int j = m_IexploreMaterialCollection.Count;
            IMaterialAdvanceBase temp = null;
            for (i = 0; i < j; i++)
            {
                temp = m_IexploreMaterialCollection[i];
                // The comparison is ordinal and ignores case, so "A.JPG" matches "a.jpg". The
                // break is required because RemoveAt shifts later items and j still holds the old
                // count; only the first match is removed.
                if (temp.Filename.Equals(Filename, System.StringComparison.OrdinalIgnoreCase))
                {
                    m_IexploreMaterialCollection.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 獲取當前Material
        /// </summary>
        /// <param name="IsStillPicture"></param>
        /// <returns></returns>
        public static IMaterialAdvanceBase GetCurrentMaterial(out bool IsStillPicture, out bool NextIsBeyond, out bool PrevIsBeyond)
        {
            // Besides returning the current item, this switches later MoveNextMaterial,
            // MovePrevMaterial, GetNextMaterial and GetPrevMaterial calls back to the main list.
            m_CurrentUseCollection = m_MaterialCollection;

            IsStillPicture = CurrentMaterialIsStill();
            NextIsBeyond = MaterialIndexManager.CheckNextIsBeyond(m_UIBindControl, m_MaterialCollection, m_CurrentPlayMaterial);
            PrevIsBeyond = MaterialIndexManager.CheckPrevIsBeyond(m_UIBindControl, m_MaterialCollection, m_CurrentPlayMaterial);

            return m_CurrentPlayMaterial;

        }

        /// <summary>
        /// 獲取左側列表當前Material
        /// </summary>
        /// <param name="IsStillPicture"></param>
        /// <returns></returns>
        public static IMaterialAdvanceBase GetCurrentMaterialLeftTray(out bool IsStillPicture, out bool NextIsBeyond, out bool PrevIsBeyond)
        {
            // Switches later *Material navigation to the Iexplore list. The current play item is
            // not changed, so the Beyond flags are computed for that item against the Iexplore
            // list.
            m_CurrentUseCollection = m_IexploreMaterialCollection;

            IsStillPicture = CurrentMaterialIsStill();
            NextIsBeyond = MaterialIndexManager.CheckNextIsBeyond(m_UIBindControl, m_IexploreMaterialCollection, m_CurrentPlayMaterial);
            PrevIsBeyond = MaterialIndexManager.CheckPrevIsBeyond(m_UIBindControl, m_IexploreMaterialCollection, m_CurrentPlayMaterial);

            return m_CurrentPlayMaterial;

        }

        /// <summary>
        /// 得到當前StillPicture縮圖
        /// </summary>
        /// <param name="stillPicture"></param>
        /// <returns></returns>
        public static IThumbnailImage GetCurrentStillPicturePreviewImage(IStillPicture stillPicture)
        {
            // Fetches the full-size frame-0 image and returns it. As a side effect, the first
            // successful call also fills the material's empty ThumbnailImage with a 226 by 128
            // image from AttachImageNotInCollection.
            IThumbnailImage thumbnailImage = null;
            try
            {
                thumbnailImage = PbManagerBase.Instance.EngineFacade.ObtainImage(stillPicture.Material, THUMBNAIL_FRAME_DEFAULT);
                // The small thumbnail is set only when none exists yet and the engine returned an
                // image, so later calls leave an existing thumbnail alone.
                if ((stillPicture as IMaterialAdvanceBase).ThumbnailImage == null && thumbnailImage != null)
                    (stillPicture as IMaterialAdvanceBase).ThumbnailImage = AttachImageNotInCollection(stillPicture);
            }
            catch (FacadeException fe)
            {
                // The error is shown here and nothing is rethrown. If ObtainImage threw, the
                // method returns null.
                ErrorCase.ShowErrorMessage(fe.ErrorID);
            }

            return thumbnailImage;

        }

        /// <summary>
        /// 得到當前StillPicture縮圖
        /// </summary>
        /// <param name="stillPicture"></param>
        /// <returns></returns>
        public static ImageSource GetCurrentStillPicturePreview(IStillPicture stillPicture)
        {
            // Turns the frame-0 engine image into an ImageSource. If that image is held weakly and
            // has already been collected, Target is null and so is the result.
            ImageSource imageSource = null;
            IThumbnailImage thumbnailImage = null;
            try
            {
                thumbnailImage = PbManagerBase.Instance.EngineFacade.ObtainImage(stillPicture.Material, THUMBNAIL_FRAME_DEFAULT);

                // A weakly held image is read through its WeakReference Target, and a strongly
                // held one through StrongImage. A null engine result leaves imageSource null.
                if (thumbnailImage != null && thumbnailImage.IsWeakImage)
                    imageSource = thumbnailImage.WeakImage.Target as ImageSource;
                else if (thumbnailImage != null && !thumbnailImage.IsWeakImage)
                    imageSource = thumbnailImage.StrongImage;

                // Keeps the first IThumbnailImage obtained for this picture and does not replace
                // one that is already set.
                if ((stillPicture as IMaterialAdvanceBase).ThumbnailImage == null)
                    (stillPicture as IMaterialAdvanceBase).ThumbnailImage = thumbnailImage;
            }
            catch (FacadeException fe)
            {
                // On engine failure, cached images are dropped only if the picture had an
                // ImageSource. Its cache entry keyed by FilePath is then set to null rather than
                // removed.
                ErrorCase.ShowErrorMessage(fe.ErrorID);
                if (stillPicture.ImageSource != null)
                {
                    stillPicture.ThumbnailImage = null;
                    stillPicture.ImageSource = null;

                    if (GetFileThumbnails().ContainsKey(((Qualeno.HelperFacade.IHelperSamurai)stillPicture).FilePath))
                    {
                        GetFileThumbnails()[((Qualeno.HelperFacade.IHelperSamurai)stillPicture).FilePath] = null;
                    }
                }
            }

            return imageSource;

        }

        #region 播放一個素材

        /// <summary>
        /// 播放一個素材
        /// </summary>
        /// <param name="material"></param>
        public static void GetMaterialPlay(out PreviewCommand playCommand, out PreviewHandler playHandler, IMaterialAdvanceBase material)
        {
            // Both outputs start as null and stay null when the material is null or PbPreviewMgr
            // returns no operator. The caller has to check them before use.
            playCommand = null;
            playHandler = null;
            if (material != null)
            {
                IPreviewOperator previewOperator = PbPreviewMgr.GetMeterialPlayer(material);
                if (previewOperator != null)
                {
                    // The operator's window replaces the border's previous child. m_playBorder is
                    // used without a check, so BindPlayWindow must have run first.
                    m_playBorder.Child = (UIElement)previewOperator.Window;
                    m_previewWindow = previewOperator.ViewWindow;

                    playCommand = previewOperator.Operate;
                    playHandler = previewOperator.PlayHandler;
                }
            }
        }
        #endregion

        public static PreviewWindow GetPlayWindow()
        {
            return m_previewWindow;
        }


        public static void ReleasePlayWindow(PreviewCommand playCommand ,PreviewHandler playHandler)
        {
            // Passes the bound border along with the command and handler, so PbPreviewMgr receives
            // the same border that GetMaterialPlay filled.
            PbPreviewMgr.ReleasePreviewOperator(playCommand, playHandler, m_playBorder);
        }

        #region 左轉
        /// <summary>
        /// 左轉
        /// </summary>
        public static void TurnLeft(IStillPicture stillPicture)
        {
            // The original orientation is saved before the switch so that it can be restored if
            // the setter throws.
            StillOrientationEnum Orientation = stillPicture.Orientation;
            try
            {
                // Left turns follow a four-state cycle: Normal, then FlipVRotateCW270to, then
                // RotateCW90to, then FlipVRotateCW90to, then Normal again. Any other orientation
                // value is left unchanged.
                switch (stillPicture.Orientation)
                {
                    case StillOrientationEnum.RotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW90to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW270to:
                        stillPicture.Orientation = StillOrientationEnum.RotateCW90to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.Normal;
                        break;
                    case StillOrientationEnum.Normal:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW270to;
                        break;
                }
            }
            catch (FacadeException e)
            {
                // Restores the saved value after the setter rejected the change and shows the
                // orientation error, so the picture keeps the orientation it had.
                stillPicture.Orientation = Orientation;
                ErrorCase.ShowErrorMessage(ErrorId.orientation_is_empty);
            }

        }

        /// <summary>
        /// Uses the same left-turn cycle as TurnLeft, but reads PreviewStillOrientation and writes
        /// both it and Orientation. It returns the full-size frame-0 image, or the previous
        /// ThumbnailImage when the engine call failed.
        /// </summary>
        public static IThumbnailImage PreviewTurnLeftImage(IStillPicture stillPicture)
        {

            IThumbnailImage thumbnailImage = stillPicture.ThumbnailImage;
            StillOrientationEnum previewStillOrientation = stillPicture.PreviewStillOrientation;
            try
            {
                switch (stillPicture.PreviewStillOrientation)
                {
                    case StillOrientationEnum.RotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW90to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW270to:
                        stillPicture.Orientation = StillOrientationEnum.RotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.RotateCW90to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.Normal;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.Normal;
                        break;
                    case StillOrientationEnum.Normal:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW270to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW270to;
                        break;
                }
                // The image is requested after both orientation properties have been written.
                thumbnailImage = PbManagerBase.Instance.EngineFacade.ObtainImage(stillPicture.Material, THUMBNAIL_FRAME_DEFAULT);
            }
            catch (FacadeException e)
            {
                // Both properties are restored to the saved preview orientation, not to the
                // previous Orientation value.
                stillPicture.Orientation = previewStillOrientation;
                stillPicture.PreviewStillOrientation = previewStillOrientation;
                ErrorCase.ShowErrorMessage(ErrorId.orientation_is_empty);
            }

            (stillPicture as IMaterialAdvanceBase).ThumbnailImage = AttachImageNotInCollection(stillPicture);

            return thumbnailImage;
        }

        /// <summary>
        /// Same rotation as PreviewTurnLeftImage, but it returns an ImageSource. The picture's
        /// current ImageSource is the fallback when the engine returns nothing or the rotation
        /// fails.
        /// </summary>
        public static ImageSource PreviewTurnLeft(IStillPicture stillPicture)
        {
            ImageSource imageSource = stillPicture.ImageSource;
            IThumbnailImage thumbnailImage = stillPicture.ThumbnailImage;
            StillOrientationEnum previewStillOrientation = stillPicture.PreviewStillOrientation;
            try
            {
                switch (stillPicture.PreviewStillOrientation)
                {
                    case StillOrientationEnum.RotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW90to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW270to:
                        stillPicture.Orientation = StillOrientationEnum.RotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.RotateCW90to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.Normal;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.Normal;
                        break;
                    case StillOrientationEnum.Normal:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW270to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW270to;
                        break;
                }
                // The image is unwrapped the same way as in GetCurrentStillPicturePreview: a
                // weakly held image through Target, a strong one through StrongImage.
                thumbnailImage = PbManagerBase.Instance.EngineFacade.ObtainImage(stillPicture.Material, THUMBNAIL_FRAME_DEFAULT);
                if (thumbnailImage != null && thumbnailImage.IsWeakImage)
                    imageSource = thumbnailImage.WeakImage.Target as ImageSource;
                else if (thumbnailImage != null)
                    imageSource = thumbnailImage.StrongImage;
            }
            catch (FacadeException e)
            {
                stillPicture.Orientation = previewStillOrientation;
                stillPicture.PreviewStillOrientation = previewStillOrientation;
                ErrorCase.ShowErrorMessage(ErrorId.orientation_is_empty);
            }
            // Stores the full-size image as ThumbnailImage. After a failure, thumbnailImage still
            // holds the old value, so this assignment changes nothing.
            stillPicture.ThumbnailImage = thumbnailImage;

            return imageSource;
        }
        #endregion
        #region 右轉
        /// <summary>
        /// 右轉
        /// </summary>
        public static void TrunRight(IStillPicture stillPicture)
        {
            // Right turns follow the left-turn cycle in reverse: Normal, then FlipVRotateCW90to,
            // then RotateCW90to, then FlipVRotateCW270to, then Normal again. A left turn followed
            // by a right turn gives back the starting value.
            StillOrientationEnum Orientation = stillPicture.Orientation;
            try
            {
                switch (stillPicture.Orientation)
                {
                    case StillOrientationEnum.RotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW270to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW270to:
                        stillPicture.Orientation = StillOrientationEnum.Normal;
                        break;
                    case StillOrientationEnum.FlipVRotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.RotateCW90to;
                        break;
                    case StillOrientationEnum.Normal:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW90to;
                        break;
                }
            }
            catch (FacadeException e)
            {
                stillPicture.Orientation = Orientation;
                ErrorCase.ShowErrorMessage(ErrorId.orientation_is_empty);
            }

        }

        public static IThumbnailImage PreviewTrunRightImage(IStillPicture stillPicture)
        {
            // Reference test: only the picture that is currently playing is rotated. For any other
            // picture, its existing thumbnail is returned and nothing changes.
            if (stillPicture != m_CurrentPlayMaterial)
            {
                return stillPicture.ThumbnailImage;
            }

            IThumbnailImage thumbnailImage = stillPicture.ThumbnailImage;
            StillOrientationEnum previewStillOrientation = stillPicture.PreviewStillOrientation;

            try
            {
                switch (stillPicture.PreviewStillOrientation)
                {
                    case StillOrientationEnum.RotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW270to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW270to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW270to:
                        stillPicture.Orientation = StillOrientationEnum.Normal;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.Normal;
                        break;
                    case StillOrientationEnum.FlipVRotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.RotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.RotateCW90to;
                        break;
                    case StillOrientationEnum.Normal:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW90to;
                        break;
                }

                // The frame-0 full-size image is requested after the new orientation is written.
                // On failure, the catch below restores the saved preview orientation.
                thumbnailImage = PbManagerBase.Instance.EngineFacade.ObtainImage(stillPicture.Material, THUMBNAIL_FRAME_DEFAULT);
            }
            catch (FacadeException e)
            {
                stillPicture.Orientation = previewStillOrientation;
                stillPicture.PreviewStillOrientation = previewStillOrientation;
                ErrorCase.ShowErrorMessage(ErrorId.orientation_is_empty);
            }

            (stillPicture as IMaterialAdvanceBase).ThumbnailImage = AttachImageNotInCollection(stillPicture);

            return thumbnailImage;
        }

        /// <summary>
        /// Right-turn counterpart of PreviewTurnLeft. The picture's current ImageSource is the
        /// fallback result, and its ThumbnailImage ends up holding the full-size engine image.
        /// </summary>
        public static ImageSource PreviewTrunRight(IStillPicture stillPicture)
        {
            ImageSource imageSource = stillPicture.ImageSource;
            IThumbnailImage thumbnailImage = stillPicture.ThumbnailImage;
            StillOrientationEnum previewStillOrientation = stillPicture.PreviewStillOrientation;
            try
            {
                switch (stillPicture.PreviewStillOrientation)
                {
                    case StillOrientationEnum.RotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW270to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW270to;
                        break;
                    case StillOrientationEnum.FlipVRotateCW270to:
                        stillPicture.Orientation = StillOrientationEnum.Normal;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.Normal;
                        break;
                    case StillOrientationEnum.FlipVRotateCW90to:
                        stillPicture.Orientation = StillOrientationEnum.RotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.RotateCW90to;
                        break;
                    case StillOrientationEnum.Normal:
                        stillPicture.Orientation = StillOrientationEnum.FlipVRotateCW90to;
                        stillPicture.PreviewStillOrientation = StillOrientationEnum.FlipVRotateCW90to;
                        break;
                }
                thumbnailImage = PbManagerBase.Instance.EngineFacade.ObtainImage(stillPicture.Material, THUMBNAIL_FRAME_DEFAULT);
                if (thumbnailImage != null && thumbnailImage.IsWeakImage)
                    imageSource = thumbnailImage.WeakImage.Target as ImageSource;
                else if (thumbnailImage != null)
                    imageSource = thumbnailImage.StrongImage;
            }
            catch (FacadeException e)
            {
                stillPicture.Orientation = previewStillOrientation;
                stillPicture.PreviewStillOrientation = previewStillOrientation;
                ErrorCase.ShowErrorMessage(ErrorId.orientation_is_empty);
            }
            stillPicture.ThumbnailImage = thumbnailImage;

            return imageSource;
        }
        #endregion

        public static void SetTo3DLogic(IMaterial material, bool is3D)
        {
            // Null input is ignored, and material that is already 3D at its source keeps its frame
            // structure. Otherwise a still becomes SbsFrame and an animation LeftEyeFrame when
            // is3D is true, and both become Plain2DFrame when it is false.
            if (material == null)
            {
                return;
            }

            if (material is IStillPicture && !material.IsOriginal3D)
            {
                material.TreeDFrameStructure = is3D ? TreeDStructureInfoEnum.SbsFrame : TreeDStructureInfoEnum.Plain2DFrame;
                return;
            }

            if (material is IAnimation && !material.IsOriginal3D)
            {
                material.TreeDFrameStructure = is3D ? TreeDStructureInfoEnum.LeftEyeFrame : TreeDStructureInfoEnum.Plain2DFrame;
            }
        }

        /// <summary>
        /// 清空當前素材列表
        /// </summary>
        public static void ClearMaterial()
        {
            // Only empties the local list. The engine is not asked to remove anything, unlike
            // RemoveClearMaterial.
            if (m_MaterialCollection != null)
            {
                m_MaterialCollection.Clear();
            }
        }

        public static void ClearIexploreMaterial()
        {
            if (m_IexploreMaterialCollection != null)
            {
                m_IexploreMaterialCollection.Clear();
            }
        }

        public static void RemoveClearMaterial()
        {
            if (m_MaterialCollection != null)
            {
                // Removes from the front through RemoveMaterial so each item is also removed from
                // the engine. The loop ends when the list is empty or when a pass removes nothing.
                int i = m_MaterialCollection.Count;
                while (i != 0)
                {
                    RemoveMaterial(m_MaterialCollection[0]);
                    // RemoveMaterial returns early for Tail animations and when there is no
                    // current project. Example: with 3 items and a Tail at index 0, the count
                    // stays 3, the loop breaks, and the remaining items are left in place rather
                    // than retried forever.
                    if (i == m_MaterialCollection.Count)
                        break;
                    i = m_MaterialCollection.Count;
                }
            }
        }

        public static void RemoveClearIexploreMaterial()
        {
            if (m_IexploreMaterialCollection != null)
            {
                // Same drain-from-the-front loop for the Iexplore list. RemoveIexploreMaterial
                // removes nothing while there is no current project, and the count check stops the
                // loop in that case.
                int i = m_IexploreMaterialCollection.Count;
                while (i != 0)
                {
                    RemoveIexploreMaterial(m_IexploreMaterialCollection[0]);
                    if (i == m_IexploreMaterialCollection.Count)
                        break;
                    i = m_IexploreMaterialCollection.Count;
                }
            }
        }

        /// <summary>
        /// 新增素材對象
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static MaterialAdvanceBase AddMaterial(IMaterial material)
        {
            // Wraps a material the engine already holds. Only Still and Motion types get a
            // wrapper; for any other type the result is null.
            if (m_MaterialCollection == null)
                m_MaterialCollection = new MaterialAdvanceCollection();

            MaterialAdvanceBase materialAdvance = null;
            if (material.Type == MaterialType.Still || material.Type == MaterialType.Motion)
            {
                // Order of steps: the factory builds the wrapper, its Samurai data is loaded,
                // stored priorities are applied, and the filter conditions are checked last, once
                // the data is on the wrapper.
                materialAdvance = MaterialAdvanceFactory.CreateMaterialAdvance(material);
                FillSamuraiData(materialAdvance);
                LoadProjectPriority(materialAdvance);
                FillSamuraiDataAfterAdd(materialAdvance);
            }

            return materialAdvance;
        }

        #region 向素材池添加素材

        /// <summary>
        /// 向素材池添加素材
        /// </summary>
        /// <param name="fileName"></param>
        public static MaterialAdvanceBase AddMaterial(string fileName, out FacadeException facadeex)
        {

            MaterialAdvanceBase materialAdv = null;
            facadeex = null;

            // Without a current project, nothing is attempted and the result is null with facadeex
            // also null. Callers have to tell that case apart from a failure.
            if (PbProjectMgr.CurrentProject != null)
            {
                IMaterial material = null;
                // A file that FileChecker flags as a black material is refused without calling the
                // engine. The refusal comes back as a new FacadeException in facadeex rather than
                // being thrown.
                if (FileChecker.CheckFile(fileName, FileType.BlackMaterialFile))
                {
                    facadeex = new FacadeException();
                    facadeex.ErrorID = ErrorId.temp_black_material_can_not_be_supported;
                }
                else
                {
                    try
                    {
                        // Engine failures are caught and returned through facadeex, so this method
                        // does not throw FacadeException. A null material gives a null result.
                        material = PbManagerBase.Instance.EngineFacade.AddMaterial(PbProjectMgr.CurrentProject, fileName);
                    }
                    catch (FacadeException fe)
                    {
                        facadeex = fe;
                    }
                }

                if (material == null)
                {
                    return null;
                }

                materialAdv = MaterialAdvanceFactory.CreateMaterialAdvance(material);
            }


            return materialAdv;
        }

        /// <summary>
        /// 向素材池添加iexlorer素材
        /// </summary>
        /// <param name="fileName"></param>
        public static MaterialAdvanceBase AddIexploreMaterial(string fileName, out FacadeException facadeex)
        {
            // Same steps as AddMaterial(string, out FacadeException), but with no current-project
            // check. PbProjectMgr.CurrentProject is passed to the engine as it is.
            MaterialAdvanceBase materialAdv = null;
            facadeex = null;

            IMaterial material = null;
            if (FileChecker.CheckFile(fileName, FileType.BlackMaterialFile))
            {
                facadeex = new FacadeException();
                facadeex.ErrorID = ErrorId.temp_black_material_can_not_be_supported;
            }
            else
            {
                try
                {
                    material = PbManagerBase.Instance.EngineFacade.AddIexploreMaterial(PbProjectMgr.CurrentProject, fileName);
                }
                catch (FacadeException fe)
                {
                    facadeex = fe;
                }
            }
            if (material == null)
            {
                return null;
            }

            materialAdv = MaterialAdvanceFactory.CreateMaterialAdvance(material);


            return materialAdv;
        }

        #endregion

        /// <summary>
        /// 獲取MVC狀態
        /// </summary>
        /// <returns></returns>
        public static bool GetIsMVC()
        {
            bool ismvc = false;
            return ismvc;
        }

        /// <summary>
        ///  重置MVC的狀態
        /// </summary>
        public static void ResetIsMVC()
        {
            PbManagerBase.Instance.EngineFacade.ResetIsMVC();
        }

        /// <summary>
        /// 獲取不存入N0，N1，N2列表中素材的縮圖
        /// </summary>
        /// <param name="materialAdvance"></param>
        /// <param name="startFrame"></param>
        /// <returns></returns>
        public static IThumbnailImage AttachImageNotInCollection(IMaterialAdvanceBase materialAdvance, params object[] startFrame)
        {
            // Requests a thumbnail bounded to 226 by 128. An Iexplore material passes its wrapper
            // to the engine, and any other material passes its underlying Material.
            if (materialAdvance != null)
            {
                ulong frame = 0;
                if (startFrame.Length > 0)
                {
                    // The optional frame is unboxed straight to ulong, so it must be passed as a
                    // ulong. Passing 5 boxes an int and throws InvalidCastException here, outside
                    // the try, while 5UL works.
                    frame = (ulong)startFrame[0];
                }

                IThumbnailImage image = null;
                try
                {
                    if (materialAdvance.IsIexploreMaterial)
                    {
                        image = PbManagerBase.Instance.EngineFacade.ObtainImage(materialAdvance,
                        frame, THUMBNAIL_MAX_WIDTH, THUMBNAIL_MAX_HEIGHT);
                    }
                    else
                    {
                        image = PbManagerBase.Instance.EngineFacade.ObtainImage(materialAdvance.Material,
                            frame, THUMBNAIL_MAX_WIDTH, THUMBNAIL_MAX_HEIGHT);
                    }
                }
                catch
                { }
                // Any exception from the engine is swallowed, so failure shows only as a null
                // result.
                return image;
            }
            return null;
        }

        /// <summary>
        /// 刪除指定素材
        /// </summary>
        /// <param name="materialAdvance"></param>
        public static void RemoveMaterial(IMaterialAdvanceBase materialAdvance)
        {
            // The argument is dereferenced before any check, so null throws. Nothing happens when
            // there is no current project.
            IMaterial material = materialAdvance.Material;
            if (PbProjectMgr.CurrentProject != null)
            {
                // Tail parts of an expanded animation are never removed through this path.
                if (materialAdvance is IAnimation && ((IAnimation)materialAdvance).AnimationExtendType == AnimationExtendType.Tail)
                {
                    return;
                }
                // An expanded head is collapsed first. CloseOneAnimation looks up the animation's
                // index in m_MaterialCollection, so it must run while the animation is still in
                // the list.
                if (materialAdvance is IAnimation && ((IAnimation)materialAdvance).AnimationExtendType == AnimationExtendType.None &&
                    ((IAnimation)materialAdvance).IsExtend)
                {
                    CloseOneAnimation((IAnimation)materialAdvance, PBEnvironment.AnimationExtendInterval);
                }
                // The engine removal comes before the list removal. If the engine throws, the item
                // stays in m_MaterialCollection.
                PbManagerBase.Instance.EngineFacade.RemoveMaterial(PbProjectMgr.CurrentProject, material);

                m_MaterialCollection.Remove(materialAdvance);
            }
        }

        /// <summary>
        /// 刪除指定luckyexplorer素材
        /// </summary>
        /// <param name="materialAdvance"></param>
        public static void RemoveIexploreMaterial(IMaterialAdvanceBase materialAdvance)
        {
            // The argument is dereferenced before any check. With a current project, the engine
            // removal comes first and then the list removal.
            IMaterial material = materialAdvance.Material;
            if (PbProjectMgr.CurrentProject != null)
            {
                PbManagerBase.Instance.EngineFacade.RemoveIexploreMaterial(PbProjectMgr.CurrentProject, material);

                m_IexploreMaterialCollection.Remove(materialAdvance);
            }
        }

        /// <summary>
        /// 獲得素材集合中素材的數目
        /// </summary>
        /// <returns></returns>
        public static int GetMaterialNum()
        {
            // A null collection counts as 0 items.
            if (m_MaterialCollection != null)
            {
                return m_MaterialCollection.Count;
            }
            return 0;
        }

        /// <summary>
        /// 獲取luckyexplorer列表中素材的數量
        /// </summary>
        /// <returns></returns>
        public static int GetLExplorerMaterialNum()
        {
            if (null != m_IexploreMaterialCollection)
            {
                return m_IexploreMaterialCollection.Count;
            }
            return 0;
        }

        /// <summary>
        /// 事件的訂閱和取消訂閱封裝
        /// </summary>
        /// <param name="handler"></param>
        #region 註冊及解除註冊事件
        public static void RegisteCurrentMaterialChanged(CurrentMaterialChangedEventHandler handler)
        {
            // Adding or removing a null delegate has no effect in C#, so no null check is needed
            // here.
            m_CurrentMaterialChanged += handler;
        }

        public static void UnRegisteCurrentMaterialChanged(CurrentMaterialChangedEventHandler handler)
        {
            m_CurrentMaterialChanged -= handler;
        }
        #endregion
        #region 觸發事件

        private static void OnCurrentMaterialChanged(CurrentMaterialChangedEventArgs e)
        {
            // Handlers run synchronously on the caller's thread, in the order they were
            // registered.
            if (m_CurrentMaterialChanged != null)
            {

                m_CurrentMaterialChanged(e);
            }
        }
        #endregion

        public static bool CheckExporterAddMaterial()
        {
            return m_IsExporterAddMaterial;
        }

        public static void SetIsExporterAddMaterial(bool value)
        {
            m_IsExporterAddMaterial = value;
        }

        public static void ExtendOneAnimation(IAnimation animation, ulong extendInterval)
        {
            // The expansion is inserted right after the animation's position in the main list. The
            // count of inserted items comes from the extend interval.
            int index = MaterialIndexManager.GetCurrentMaterialIndex(m_MaterialCollection, animation);
            int extendAnimationCount = AnimationExtendManager.GetExtendAnimationCount(extendInterval, animation);

            AnimationExtendManager aep = new AnimationExtendManager(animation);
            // Hashtable.Add throws ArgumentException on a duplicate key, so an animation has to be
            // closed, which removes its entry, before it can be expanded again.
            m_expandHashtable.Add(animation, aep);

            // index + 1 puts the expanded items directly after the head. Example: a head at index
            // 4 gets its items starting at 5.
            aep.ExtendOne(extendInterval, extendAnimationCount, index + 1, m_MaterialCollection, THUMBNAIL_MAX_WIDTH, THUMBNAIL_MAX_HEIGHT);

            // Restores the hidden priority marker that CloseOneAnimation recorded in
            // IsUnPriorityBeforeClose, then clears the flag so it applies once.
            if (animation.IsUnPriorityBeforeClose)
            {
                ((IMaterialAdvanceBase)animation).ShowSelectPriority = Visibility.Hidden;
                animation.IsUnPriorityBeforeClose = false;
            }
            // Records how many items were inserted.
            animation.ExpandedCount = extendAnimationCount;
        }

        public static void CloseOneAnimation(IAnimation animation, ulong extendInterval)
        {

            // An interval of 0 does nothing. Otherwise the work happens only when the animation
            // has an entry in m_expandHashtable.
            if (0 != extendInterval)
            {
                int index = MaterialIndexManager.GetCurrentMaterialIndex(m_MaterialCollection, animation);

                int extendAnimationCount = AnimationExtendManager.GetExtendAnimationCount(extendInterval, animation);

                // Computed before CloseOne runs, because CloseOne removes the items that follow
                // index in the collection.
                bool priorityBeforeClose = MaterialPriorityManger.CheckPriorityBeforeClose(extendAnimationCount, index, m_MaterialCollection);
                if (m_expandHashtable.ContainsKey(animation))
                {
                    var aep = m_expandHashtable[animation] as AnimationExtendManager;

                    // The manager's running task is stopped before its inserted items are removed.
                    if (aep.TaskCommand != null)
                    {
                        aep.TaskCommand.Stop();
                    }
                    aep.CloseOne(extendAnimationCount, index, m_MaterialCollection);

                    animation.IsExtend = false;
                    // Once the animation is collapsed, the filter conditions are checked again for
                    // the head alone.
                    FillSamuraiDataAfterAdd(animation);
                    // If a hidden priority marker must be shown now that the animation is closed,
                    // IsUnPriorityBeforeClose records that it was hidden, so ExtendOneAnimation
                    // can hide it again later.
                    if (priorityBeforeClose)
                    {
                        if (Visibility.Hidden == ((IMaterialAdvanceBase)animation).ShowSelectPriority)
                        {
                            animation.IsUnPriorityBeforeClose = true;
                        }
                        ((IMaterialAdvanceBase)animation).ShowSelectPriority = Visibility.Visible;
                    }
                    // Removing the entry is what allows ExtendOneAnimation to add this animation
                    // again without a duplicate-key error.
                    m_expandHashtable.Remove(animation);

                }


            }
        }

        public static void CloseAllExtendWhenExitApp()
        {
            // Only stops the running tasks. Entries stay in the table, and no inserted items are
            // removed from the list.
            AnimationExtendManager aep;
            foreach (DictionaryEntry item in m_expandHashtable)
            {
                aep = (AnimationExtendManager)item.Value;
                if (aep != null && aep.TaskCommand != null)
                {
                    aep.TaskCommand.Stop();
                }
            }
        }

        /// <summary>
        /// 設置
        /// </summary>
        /// <param name="msec"></param>
        public static void SetExtendInternal(ulong msec)
        {
            // Does nothing when the value is unchanged. Otherwise it updates the field and the
            // environment, then raises the event with the old and new values: going from 500 to
            // 1000 gives args of (500, 1000).
            if (msec != m_ExtendInterval)
            {
                ulong preExtendInternal = m_ExtendInterval;
                m_ExtendInterval = msec;
                PBEnvironment.AnimationExtendInterval = msec;

                OnExtendIntervalChanged(new ExtendIntervalChangedEventArgs(
                    preExtendInternal, m_ExtendInterval));
            }
        }

        /// <summary>
        /// 獲得
        /// </summary>
        /// <returns></returns>
        public static ulong GetExtendInternal()
        {
            // Reads the environment setting rather than m_ExtendInterval. The two agree after
            // SetExtendInternal or the static constructor.
            return PBEnvironment.AnimationExtendInterval;
        }

        public static void RegisteExtendIntervalChanged(ExtendIntervalChangedEventHandler handler)
        {
            // Null handlers are ignored here. UnRegisteExtendIntervalChanged has no such check,
            // but removing null has no effect.
            if (handler != null)
            {
                ExtendIntervalChanged += handler;
            }
        }

        public static void UnRegisteExtendIntervalChanged(ExtendIntervalChangedEventHandler handler)
        {
            ExtendIntervalChanged -= handler;
        }

        private static void OnExtendIntervalChanged(ExtendIntervalChangedEventArgs e)
        {
            if (ExtendIntervalChanged != null)
            {
                ExtendIntervalChanged(e);
            }
        }

        public static bool IsBeyondThumbnailMax(IAnimation currentAnimation)
        {
            // Test: ThumbnailMax < expansion count + list count - 1. Example: ThumbnailMax 100 and
            // 90 items give true for an expansion of 12 (12 + 90 - 1 = 101) and false for 11
            // (which gives 100).
            int extendAnimationCount = AnimationExtendManager.GetExtendAnimationCount(PBEnvironment.AnimationExtendInterval, currentAnimation);
            if (PBEnvironment.ThumbnailMax < extendAnimationCount + m_MaterialCollection.Count - 1)
                return true;

            return false;
        }

        /// <summary>
        /// 當素材池加素材的時候禁止或允許任務播放 參數為 true 禁止 false 允許
        /// </summary>
        /// <param name="IsPause"></param>
        public static void PauseMateralPtListen(bool IsPause)
        {
            // Only animations whose AnimationExtendType is None are touched; the pieces of an
            // expanded animation keep their own IsPauseListen value.
            for (int i = 0; i < m_MaterialCollection.Count; i++)
            {
                if (m_MaterialCollection[i] is IAnimation)
                {
                    IAnimation temp = m_MaterialCollection[i] as IAnimation;
                    if (temp.AnimationExtendType == AnimationExtendType.None)
                    {
                        temp.IsPauseListen = IsPause;
                    }
                }
            }

        }

        public static void RefreshPtListen()
        {
            // Unpauses the same animations and then calls Refresh on each, after IsPauseListen has
            // been cleared.
            for (int i = 0; i < m_MaterialCollection.Count; i++)
            {
                if (m_MaterialCollection[i] is IAnimation)
                {
                    IAnimation temp = m_MaterialCollection[i] as IAnimation;
                    if (temp.AnimationExtendType == AnimationExtendType.None)
                    {
                        temp.IsPauseListen = false;
                        temp.Refresh();
                    }
                }
            }
        }

        public static void LoadProjectPriority(IMaterialAdvanceBase material)
        {
            // A still shows its priority marker only when exactly one priority entry is stored.
            // Other materials copy a non-empty priority list into TempPriorityArray.
            if (material is IStillPicture)
            {
                if (1 == material.PriorityList.Count)
                {
                    SetMaterialPriority(material);
                }
            }
            else
            {
                if (0 < material.PriorityList.Count)
                {
                    // The as-cast shares the same ArrayList rather than copying it, so later edits
                    // to TempPriorityArray also change PriorityList.
                    material.TempPriorityArray = material.PriorityList as ArrayList;
                    if (0 < material.TempPriorityArray.Count)
                    {
                        material.ShowSelectPriority = Visibility.Visible;
                        // ArrayList.IndexOf compares by Equals, so only a boxed ulong 0 matches;
                        // an int 0 would not. An animation with no entry at frame 0 is flagged to
                        // hide its marker on the next expansion.
                        if (material is IAnimation && 0 > material.TempPriorityArray.IndexOf((ulong)0))
                        {
                            ((IAnimation)material).IsUnPriorityBeforeClose = true;
                        }
                    }
                }
            }
        }

        public static void SaveAllPriority()
        {
            MaterialPriorityManger.SaveAllPriority(m_MaterialCollection);
        }

        public static void SetMaterialPriority(IMaterialAdvanceBase material)
        {
            // Every material gets the marker shown. For an animation, its StartFrame is also
            // recorded in the priority list of its Header.
            material.ShowSelectPriority = Visibility.Visible;

            if (material is IAnimation)
            {
                ulong realFrame = ((IAnimation)material).StartFrame;
                // The priority list lives on the Header, so all expanded parts of one animation
                // share one list. A frame that is already present is not added twice.
                if (0 > ((IAnimation)((IAnimation)material).Header).TempPriorityArray.IndexOf(realFrame))
                {
                    ((IAnimation)((IAnimation)material).Header).TempPriorityArray.Add(((IAnimation)material).StartFrame);
                }
            }
        }

        public static void RemoveMaterialPriority(IMaterialAdvanceBase material)
        {
            if (material is IAnimation)
            {
                // For an animation that is neither expanded nor part of an expansion, all its
                // priorities are dropped and the close-time flag is reset.
                if (((IAnimation)material).AnimationExtendType == AnimationExtendType.None && !((IAnimation)material).IsExtend)
                {
                    material.ShowSelectPriority = Visibility.Hidden;
                    ((IAnimation)((IAnimation)material).Header).TempPriorityArray.Clear();
                    ((IAnimation)material).IsUnPriorityBeforeClose = false;
                    return;
                }
                else
                {
                    material.ShowSelectPriority = Visibility.Hidden;
                    IAnimation animHeader = (IAnimation)material;
                    IAnimation tail = animHeader.Header;
                    if (tail != null)
                    {
                        // Removes the entries that fall inside this part's span, from StartFrame
                        // up to but not including StartFrame plus the frame interval. The double
                        // is truncated toward zero when cast to ulong. Example: StartFrame 300 and
                        // interval 150 remove 300 through 449 and keep 450.
                        double frameInterval = AnimationExtendManager.GetFrameInterval(tail, PBEnvironment.AnimationExtendInterval);
                        ulong endFrame = animHeader.StartFrame + (ulong)frameInterval;
                        // The loop runs from the end so that removing an entry does not shift the
                        // ones still to be visited.
                        for (int i = tail.TempPriorityArray.Count - 1; i >= 0; i--)
                        {
                            ulong realFrame = (ulong)tail.TempPriorityArray[i];
                            if (animHeader.StartFrame <= realFrame && endFrame > realFrame)
                            {
                                tail.TempPriorityArray.Remove(realFrame);
                            }
                        }

                    }
                    // Once the Header's list is empty, its close-time flag is cleared as well.
                    if (((IAnimation)((IAnimation)material).Header).TempPriorityArray.Count == 0)
                    {
                        ((IAnimation)material).Header.IsUnPriorityBeforeClose = false;
                    }
                    return;
                }
            }
            // Non-animations only hide the marker; they keep no frame list.
            material.ShowSelectPriority = Visibility.Hidden;

        }

        public static void ReSetMaterialPriority(IAnimation animation)
        {
            // Only an animation with AnimationExtendType None and at least one stored priority is
            // passed, with its list index, to MaterialPriorityManger.
            if (animation.AnimationExtendType == AnimationExtendType.None && 0 < animation.TempPriorityArray.Count)
            {
                int index = MaterialIndexManager.GetCurrentMaterialIndex(m_MaterialCollection, animation);
                MaterialPriorityManger.ReSetAnimationPriority(animation, index, m_MaterialCollection);
            }
        }

        public static IThumbnailImage GetSamuraiImage(ISamuraiThumbnailItem item, ISamuraiMark mark)
        {
            IThumbnailImage img = null;
            // Returns null unless the item, its inner Item and the mark are all present. The image
            // is read from the mark's ThumbnailPath, bounded to 226 by 128.
            if (item != null && item.Item!=null && mark != null)
            {
                img = item.Item.ObtainImage(mark.ThumbnailPath, THUMBNAIL_MAX_WIDTH, THUMBNAIL_MAX_HEIGHT);
            }

            return img;
        }

        public static void BuildSamuraiMarkList(ISamuraiThumbnailItem item)
        {
            // The mark list is verified before it is loaded.
            SamuraiDataAdapter.VerifySamuraiMarkList(item);
            SamuraiDataAdapter.GetSamuraiMarkList(item);
        }

        public static void FillSamuraiData(IMaterialAdvanceBase materialAdvance)
        {
            // A material without a file name gets no Samurai data.
            if (materialAdvance != null && !string.IsNullOrEmpty(materialAdvance.Filename))
            {
                SamuraiDataAdapter.GetSamuraiData(materialAdvance);
            }
        }

        public static void AddSamuraiPeopleOption(PeopleOption condition)
        {
            // The condition is kept as a running sum of option values, so adding the same option
            // twice counts it twice. Example: options worth 1 and 4 give 5, and removing 1 leaves
            // 4; 0 means none selected.
            m_PeopleCondition += (int)condition;
            MaterialSamuraiConditionMgr.PeopleConditionAdd(condition, m_MaterialCollection);
        }

        public static void RemoveSamuraiPeopleOption(PeopleOption condition)
        {
            m_PeopleCondition -= (int)condition;
            MaterialSamuraiConditionMgr.PeopleConditionRemove(condition, m_MaterialCollection);
        }

        public static void AddSamuraiSoundOption(SoundOption condition)
        {
            m_SoundCondition += (int)condition;
            MaterialSamuraiConditionMgr.SoundConditionAdd(condition, m_MaterialCollection);
        }

        public static void RemoveSamuraiSoundOption(SoundOption condition)
        {
            m_SoundCondition -= (int)condition;
            MaterialSamuraiConditionMgr.SoundConditionRemove(condition, m_MaterialCollection);
        }

        public static void SetMaterialTypeFilter(bool FilterToAnimation, bool FilterToStill)
        {
            // Each material recomputes its own filter visibility after both flags are stored.
            m_FilterToAnimation = FilterToAnimation;
            m_FilterToStill = FilterToStill;

            foreach (IMaterialAdvanceBase materialAdvance in m_MaterialCollection)
            {
                materialAdvance.UpdateFilterVisibility();
            }
        }

        public static void GetMaterialTypeFilter(out bool FilterToAnimation, out bool FilterToStill)
        {
            FilterToAnimation = m_FilterToAnimation;
            FilterToStill = m_FilterToStill;
        }

        public static void SetFilterToBadshot(bool FilterToBadshot)
        {
            // The flag is stored before MaterialSamuraiConditionMgr re-evaluates the list.
            m_FilterToBadshot = FilterToBadshot;
            MaterialSamuraiConditionMgr.FilterToBadshotChanged(m_MaterialCollection);
        }

        public static bool GetFilterToBadshot()
        {
            return m_FilterToBadshot;
        }

        public static void SetFilterToSmile(bool FilterToSmile)
        {
            m_FilterToSmile = FilterToSmile;
            MaterialSamuraiConditionMgr.FilterToSmileChanged(m_MaterialCollection);
        }

        public static bool GetFilterToSmile()
        {
            return m_FilterToSmile;
        }

        public static void ClearAllCondition()
        {
            // All six conditions are reset before MaterialSamuraiConditionMgr re-evaluates the
            // list.
            m_PeopleCondition = 0;
            m_SoundCondition = 0;
            m_FilterToStill = false;
            m_FilterToAnimation = false;
            m_FilterToBadshot = false;
            m_FilterToSmile = false;

            MaterialSamuraiConditionMgr.ClearAllCondition(m_MaterialCollection);
        }

        public static bool GetIsAllConditionClear()
        {
            // True only when both sums are 0 and all four flags are false. A sum that got out of
            // step, for example from removing an option twice, keeps this false.
            if (m_PeopleCondition == 0 && m_SoundCondition == 0 && !m_FilterToStill
                && !m_FilterToAnimation && !m_FilterToBadshot && !m_FilterToSmile)
                return true;
            else
                return false;
        }

        public static void FillSamuraiDataAfterAdd(IMaterialAdvanceBase materialAdvance)
        {
            // Runs every filter condition against one material.
            MaterialSamuraiConditionMgr.CheckAllCondition(materialAdvance);
        }

        public static void ResetSamuraiData(IMaterialAdvanceBase materialAdvance)
        {
            // An expanded animation updates every item with the same Filename from its own index
            // to the end of the list. The comparison is ordinal and case-sensitive.
            if (materialAdvance == null)
                return;

            if (materialAdvance is IAnimation)
            {
                IAnimation animation = materialAdvance as IAnimation;
                if (animation.IsExtend)
                {
                    MaterialAdvanceCollection materialAdvanceCollection = GetMaterialCollection();
                    int animationIndex = materialAdvanceCollection.IndexOf(animation);
                    for (int i = animationIndex; i < materialAdvanceCollection.Count; i++)
                    {
                        IMaterialAdvanceBase temp = materialAdvanceCollection[i];
                        if (temp.Filename.Equals(animation.Filename))
                        {
                            temp.ShowHighLight = Visibility.Hidden;
                            SumuraiStatusToolTipConverter.SetSamuraiStatus(temp);
                        }
                    }
                }
                else
                {
                    animation.ShowHighLight = Visibility.Hidden;
                    SumuraiStatusToolTipConverter.SetSamuraiStatus(animation);
                }
            }
            else
            {
                materialAdvance.ShowHighLight = Visibility.Hidden;
                SumuraiStatusToolTipConverter.SetSamuraiStatus(materialAdvance);
            }
        }

        public static void ClearSamuraiData(IMaterialAdvanceBase materialAdvance, SamuraiStatus status)
        {
            // FinishedAnalysis and InfoNotAnalysis leave the data untouched, as do a null material
            // and Tail parts. Otherwise the data is reset, the status stored and the tooltip
            // status refreshed.
            if (status == SamuraiStatus.FinishedAnalysis || status == SamuraiStatus.InfoNotAnalysis)
                return;

            if (materialAdvance == null)
                return;

            if (materialAdvance is IAnimation && ((IAnimation)materialAdvance).AnimationExtendType == AnimationExtendType.Tail)
                return;

            if (materialAdvance is IAnimation)
            {
                IAnimation animation = materialAdvance as IAnimation;
                if (animation.IsExtend)
                {
                    MaterialAdvanceCollection materialAdvanceCollection = GetMaterialCollection();
                    int animationIndex = materialAdvanceCollection.IndexOf(animation);
                    // The same scan as in ResetSamuraiData: every item from the animation's index
                    // onward whose Filename matches exactly receives the same status.
                    for (int i = animationIndex; i < materialAdvanceCollection.Count; i++)
                    {
                        IMaterialAdvanceBase temp = materialAdvanceCollection[i];
                        if (temp.Filename.Equals(animation.Filename))
                        {
                            SamuraiDataAdapter.ResetSamuraiData(temp);
                            temp.Status = status;
                            SumuraiStatusToolTipConverter.SetSamuraiStatus(temp);
                        }
                    }
                }
                else
                {
                    SamuraiDataAdapter.ResetSamuraiData(animation);
                    animation.Status = status;
                    SumuraiStatusToolTipConverter.SetSamuraiStatus(animation);
                }
            }
            else
            {
                SamuraiDataAdapter.ResetSamuraiData(materialAdvance);
                materialAdvance.Status = status;
                SumuraiStatusToolTipConverter.SetSamuraiStatus(materialAdvance);
            }
        }



        public static int GetUserSelectedPeopleCondition()
        {
            return m_PeopleCondition;
        }

        public static int GetUserSelectedSoundCondition()
        {
            return m_SoundCondition;
        }

        internal static void AddFilterItem(IMaterialAdvanceBase material)
        {
            // The list is created on first use because OnFilterItemCountChanged reads its Count.
            if (m_FilterCollection == null)
                m_FilterCollection = new MaterialAdvanceCollection();

            if (!GetIsAllConditionClear())
            {
                // Adding only when the item is absent keeps the list free of duplicates, so its
                // count matches the number of distinct matches.
                if (0 > m_FilterCollection.IndexOf(material))
                    m_FilterCollection.Add(material);

                OnFilterItemCountChanged(false);
            }
            else
            {
                // With no condition set, the item is not added. The list is emptied instead, and
                // the event is raised with IsReset true.
                ResetFilterItem();
            }
        }

        internal static void RemoveFilterItem(IMaterialAdvanceBase material)
        {
            if (m_FilterCollection == null)
                m_FilterCollection = new MaterialAdvanceCollection();

            // Same rule as AddFilterItem: with no condition set, the list is reset instead of
            // shrunk.
            if (!GetIsAllConditionClear())
            {
                if (0 <= m_FilterCollection.IndexOf(material))
                    m_FilterCollection.Remove(material);

                OnFilterItemCountChanged(false);
            }
            else
            {
                ResetFilterItem();
            }
        }

        internal static void ResetFilterItem()
        {
            if (m_FilterCollection == null)
                m_FilterCollection = new MaterialAdvanceCollection();

            // The event is raised after the list is emptied, so listeners receive a count of 0
            // with IsReset true.
            m_FilterCollection.Clear();

            OnFilterItemCountChanged(true);
        }

        #region 通知篩選結果的數量
        public static void RegisteFilterItemCountChanged(FilterItemCountChangedEventHandler handler)
        {
            if (handler != null)
            {
                FilterItemCountChanged += handler;
            }
        }

        public static void UnRegisteFilterItemCountChanged(FilterItemCountChangedEventHandler handler)
        {
            if (handler != null)
            {
                FilterItemCountChanged -= handler;
            }
        }

        private static void OnFilterItemCountChanged(bool IsReset)
        {
            // The args are built before the null check, so m_FilterCollection must exist; the
            // three callers create it first.
            FilterItemCountChangedEventArgs e = new FilterItemCountChangedEventArgs(m_FilterCollection.Count, IsReset);
            if (FilterItemCountChanged != null)
            {
                FilterItemCountChanged(e);
            }
        }
        #endregion

        public static void GetBitMapByFrame(IMaterial material, ulong ulGetFrame, out IThumbnailImage pThumbnail)
        {
            // Requests the frame bounded to 1920 by 1080. There is no catch, so engine exceptions
            // reach the caller.
            pThumbnail = PbManagerBase.Instance.EngineFacade.ObtainImage(material, ulGetFrame, 1920, 1080);
        }

        #region 設置，獲取DataViewMode

        public static void SetDataViewMode(DataViewMode mode)
        {
            // The mode is stored as an int, and the event is raised only when the value changes.
            if (PBEnvironment.MaterialViewMode != (int)mode)
            {
                PBEnvironment.MaterialViewMode = (int)mode;
                OnViewModeChanged();
            }

        }

        public static DataViewMode GetDataViewMode()
        {
            // Enum.Parse accepts the numeric string, so a stored number with no named DataViewMode
            // still parses, as that raw number.
            return (DataViewMode)Enum.Parse(typeof(DataViewMode),
                PBEnvironment.MaterialViewMode.ToString());
        }

        #endregion
        #region ViewMode

        #region 註冊及解除註冊事件
        public static void RegisteViewModeChanged(ViewModeChangedEventHandler handler)
        {
            if (handler != null)
            {
                ViewModeChanged += handler;
            }
        }

        public static void UnRegisteViewModeChanged(ViewModeChangedEventHandler handler)
        {
            if (handler != null)
            {
                ViewModeChanged -= handler;
            }
        }
        #endregion
        #region 觸發事件

        private static void OnViewModeChanged()
        {
            // The args read the mode back from the environment, so handlers get the value that was
            // just stored.
            ViewModeChangedEventArgs e = new ViewModeChangedEventArgs(
                GetDataViewMode());


            if (ViewModeChanged != null)
            {

                ViewModeChanged(e);
            }
        }
        #endregion



        #endregion

        #region 素材排序

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sortPath"></param>
        /// <param name="collection"></param>
        /// <param name="mode"></param>
        public static void SortMaterial(string sortPath, ItemCollection collection, MaterialSortMode mode)
        {
            // An empty sort path or a null collection returns before any sorting.
            if (string.IsNullOrEmpty(sortPath))
                return;
            if (collection == null)
                return;

            MaterialSortManager.SortMaterialCollection(sortPath, collection, mode);
            // The public field is refreshed after each path-based sort.
            lcvSortMaterialCollection = MaterialSortManager.lcvSortMaterialCollection;
        }

        public static void SortMaterial(ItemCollection collection)
        {
            if (collection == null)
                return;

            // This overload does not refresh lcvSortMaterialCollection.
            MaterialSortManager.SortMaterialCollection(collection);

        }
        #endregion
    }

}
