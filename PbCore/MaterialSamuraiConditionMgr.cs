/*
 * Recomputes the people, sound and smile filter flags on still pictures and animations, then has
 * each item refresh its visibility. Entry points either walk a whole MaterialAdvanceCollection or
 * take a single item. Each routes items through private checks that read the current selection
 * from PbMaterialMgr and set the flags, and only afterwards calls UpdateFilterVisibility, so the
 * flags are set before that call. Animations take one of three paths: extend type None without
 * IsExtend searches its own point list, None with IsExtend also passes its StartPoint, and any
 * other extend type searches its Header's list with its own StartPoint.
 */
using System;
using System.Linq;

namespace PbCore
{
    /// <summary>
    /// 決められた各Characterをロジックによって出したり消したりするクラス
    /// </summary>
    internal class MaterialSamuraiConditionMgr
    {
        /// <summary>
        /// 開いていないフォルダ内の人物追加スキャンがあった際のフィルタ再チェック
        /// </summary>
        internal static void PeopleConditionAdd(PeopleOption condition, MaterialAdvanceCollection collection)
        {
            // The people flag is recomputed from the selection PbMaterialMgr reports now, so this
            // loop is the same for additions and removals.
            for (int i = 0; i < collection.Count; ++i)
            {
                // Every element must implement IMaterialAdvanceBase and ISamuraiSearchItem;
                // otherwise the as-cast yields null or the cast before UpdateFilterVisibility
                // throws.
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                // This test uses the StillPicture class rather than IStillPicture, so other
                // IStillPicture implementations get no people recheck here, only a visibility
                // refresh.
                if (item is StillPicture)
                {
                    CheckStillPeople((IStillPicture)item);
                }
                if (item is IAnimation)
                {
                    CheckAnimationPeople((IAnimation)item);
                }

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// 開いていないフォルダ内の人物削除スキャンがあった際のフィルタ再チェック
        /// </summary>
        internal static void PeopleConditionRemove(PeopleOption condition, MaterialAdvanceCollection collection)
        {
            // Same as PeopleConditionAdd: removal also recomputes every item from the current
            // selection.
            for (int i = 0; i < collection.Count; ++i)
            {
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                if (item is StillPicture)
                {
                    CheckStillPeople((IStillPicture)item);
                }
                if (item is IAnimation)
                {
                    CheckAnimationPeople((IAnimation)item);
                }

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// 静止画人物のチェック
        /// </summary>
        /// <param name="item">静止画</param>
        private static void CheckStillPeople(IStillPicture item)
        {
            // Items carrying no people bits are never people items, whatever the user selected.
            if ((int)item.PeopleOption == 0)
            {
                item.IsPeopleItem = false;
            }
            else
            {
                int condition = PbMaterialMgr.GetUserSelectedPeopleCondition();
                // The flag is set when the item's bits and the selection share a bit: item 0b0110
                // with selection 0b0010 gives 2, so true; with selection 0b1000 it gives 0, so
                // false.
                if (0 < ((int)item.PeopleOption & condition))
                {
                    item.IsPeopleItem = true;
                }
                else
                {
                    item.IsPeopleItem = false;
                }
            }
        }

        /// <summary>
        /// 静止画笑顔のチェック
        /// </summary>
        /// <param name="item">静止画</param>
        private static void CheckStillSmile(IStillPicture item)
        {
            // A still with no smile objects is never a smile item; one with at least one simply
            // follows the smile filter setting.
            if (0 < item.SmileObjectList.Count)
            {
                var condition = PbMaterialMgr.GetFilterToSmile();

                if (condition)
                {
                    item.IsSmileItem = true;
                }
                else
                {
                    item.IsSmileItem = false;
                }
            }
            else
            {
                item.IsSmileItem = false;
            }
        }

        /// <summary>
        /// 動画人物のチェック
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationPeople(IAnimation item)
        {
            // CheckAnimationSound and CheckAnimationSmile repeat this same three-way dispatch, so
            // a new extend case has to be added to all three.
            if (item.AnimationExtendType == AnimationExtendType.None)
            {
                if (item.IsExtend == false)
                {
                    CheckAnimationPeopleNotExtend(item);
                }
                else
                {
                    CheckAnimationPeopleHasExtend(item);
                }
            }
            else
            {
                CheckExpandAnimationPeople(item);
            }
        }

        /// <summary>
        /// 動画音声のチェック
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationSound(IAnimation item)
        {
            if (item.AnimationExtendType == AnimationExtendType.None)
            {
                if (item.IsExtend == false)
                {
                    CheckAnimationSoundNotExtend(item);
                }
                else
                {
                    CheckAnimationSoundHasExtend(item);
                }
            }
            else
            {
                CheckExpandAnimationSound(item);
            }
        }

        /// <summary>
        /// 動画笑顔のチェック
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationSmile(IAnimation item)
        {
            if (item.AnimationExtendType == AnimationExtendType.None)
            {
                if (item.IsExtend == false)
                {
                    CheckAnimationSmileNotExtend(item);
                }
                else
                {
                    CheckAnimationSmileHasExtend(item);
                }
            }
            else
            {
                CheckExpandAnimationSmile(item);
            }
        }

        /// <summary>
        /// 動画笑顔のチェック（拡張無し）
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationSmileNotExtend(IAnimation item)
        {
            // With the smile filter off, the flag is cleared without searching; with it on, the
            // flag is whatever the point-list search returns.
            var condition = PbMaterialMgr.GetFilterToSmile();

            if (condition)
            {
                item.IsSmileItem = item.PointList.IndexOfWidthTrueSmile();
            }
            else
            {
                item.IsSmileItem = false;
            }
        }

        /// <summary>
        /// 動画人物のチェック（拡張無し）
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationPeopleNotExtend(IAnimation item)
        {
            int condition = PbMaterialMgr.GetUserSelectedPeopleCondition();
            // A selection with no bits set clears the flag without searching the point list.
            if (0 < condition)
            {
                // People searches pass true, false as the last two arguments and sound searches
                // pass false, true; keep that pairing in new calls.
                item.IsPeopleItem = item.PointList.IndexOfWithOption(condition, true, false);
            }
            else
            {
                item.IsPeopleItem = false;
            }
        }

        /// <summary>
        /// 動画音声のチェック（拡張無し）
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationSoundNotExtend(IAnimation item)
        {
            // Sound selection follows the same rule as people: no bits set clears IsSoundItem
            // without a search.
            int condition = PbMaterialMgr.GetUserSelectedSoundCondition();
            if (0 < condition)
            {
                item.IsSoundItem = item.PointList.IndexOfWithOption(condition, false, true);
            }
            else
            {
                item.IsSoundItem = false;
            }
        }

        /// <summary>
        /// 動画人物のチェック（拡張あり）
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationPeopleHasExtend(IAnimation item)
        {
            int condition = PbMaterialMgr.GetUserSelectedPeopleCondition();
            if (0 < condition)
            {
                // Same as the non-extended check, except that the item's StartPoint is also passed
                // to the search.
                item.IsPeopleItem = item.PointList.IndexOfWithOptionAndPoint(condition, item.StartPoint, true, false);
            }
            else
            {
                item.IsPeopleItem = false;
            }
        }

        /// <summary>
        /// 動画音声のチェック（拡張あり）
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationSoundHasExtend(IAnimation item)
        {
            int condition = PbMaterialMgr.GetUserSelectedSoundCondition();
            if (0 < condition)
            {
                item.IsSoundItem = item.PointList.IndexOfWithOptionAndPoint(condition, item.StartPoint, false, true);
            }
            else
            {
                item.IsSoundItem = false;
            }
        }

        /// <summary>
        /// 動画笑顔のチェック（拡張あり）
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckAnimationSmileHasExtend(IAnimation item)
        {
            var condition = PbMaterialMgr.GetFilterToSmile();

            if (condition)
            {
                // The smile search for an item with IsExtend set also takes the item's StartPoint.
                item.IsSmileItem = item.PointList.IndexOfWidthTrueSmileAndPoint(item.StartPoint);
            }
            else
            {
                item.IsSmileItem = false;
            }
        }

        /// <summary>
        /// 拡張された動画ポイントの人物のチェック
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckExpandAnimationPeople(IAnimation item)
        {
            int condition = PbMaterialMgr.GetUserSelectedPeopleCondition();
            if (0 < condition)
            {
                // An extended point searches its Header's point list, not its own, so Header must
                // be non-null here; the StartPoint passed is the point's own.
                item.IsPeopleItem = item.Header.PointList.IndexOfWithOptionAndPoint(condition, item.StartPoint, true, false);
            }
            else
            {
                item.IsPeopleItem = false;
            }
        }

        /// <summary>
        /// 拡張された動画ポイントの音声のチェック
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckExpandAnimationSound(IAnimation item)
        {
            int condition = PbMaterialMgr.GetUserSelectedSoundCondition();
            if (0 < condition)
            {
                // Sound for an extended point likewise searches the Header's list with the point's
                // own StartPoint.
                item.IsSoundItem = item.Header.PointList.IndexOfWithOptionAndPoint(condition, item.StartPoint, false, true);
            }
            else
            {
                item.IsSoundItem = false;
            }
        }

        /// <summary>
        /// 拡張された動画ポイントの笑顔のチェック
        /// </summary>
        /// <param name="item">動画</param>
        private static void CheckExpandAnimationSmile(IAnimation item)
        {
            var condition = PbMaterialMgr.GetFilterToSmile();
            if (condition)
            {
                // Smile for an extended point also uses the Header's list, so all three expanded
                // checks share the Header precondition.
                item.IsSmileItem = item.Header.PointList.IndexOfWidthTrueSmileAndPoint(item.StartPoint);
            }
            else
            {
                item.IsSmileItem = false;
            }
        }

        /// <summary>
        /// 開いていないフォルダ内の音声追加スキャンがあった際のフィルタ再チェック
        /// </summary>
        internal static void SoundConditionAdd(SoundOption condition, MaterialAdvanceCollection collection)
        {
            // Only animations carry a sound flag here; still pictures are just asked to refresh
            // visibility.
            for (int i = 0; i < collection.Count; ++i)
            {
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                if (item is IAnimation)
                {
                    CheckAnimationSound((IAnimation)item);
                }

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// 開いていないフォルダ内の音声削除スキャンがあった際のフィルタ再チェック
        /// </summary>
        internal static void SoundConditionRemove(SoundOption condition, MaterialAdvanceCollection collection)
        {
            // Same loop as SoundConditionAdd; the recheck does not depend on whether a sound was
            // added or removed.
            for (int i = 0; i < collection.Count; ++i)
            {
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                if (item is IAnimation)
                {
                    CheckAnimationSound((IAnimation)item);
                }

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// 全条件を再チェック
        /// </summary>
        /// <param name="item">動画または静止画</param>
        internal static void CheckAllCondition(IMaterialAdvanceBase item)
        {
            // A null item is ignored; any other item must also implement ISamuraiSearchItem for
            // the final call.
            if (item == null) { return; }

            // Animations get all three flags rechecked and still pictures only people and smile;
            // an item implementing both interfaces gets all five checks.
            if (item is IAnimation)
            {
                CheckAnimationPeople((IAnimation)item);
                CheckAnimationSound((IAnimation)item);
                CheckAnimationSmile((IAnimation)item);
            }

            if (item is IStillPicture)
            {
                // Here the still-picture test uses IStillPicture, unlike the collection loops,
                // which test for the StillPicture class.
                CheckStillPeople((IStillPicture)item);
                CheckStillSmile((IStillPicture)item);
            }

            ((ISamuraiSearchItem)item).UpdateFilterVisibility();
        }

        /// <summary>
        /// 全条件をクリア
        /// </summary>
        internal static void ClearAllCondition(MaterialAdvanceCollection collection)
        {
            for (int i = 0; i < collection.Count; ++i)
            {
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                // Flags are cleared without consulting PbMaterialMgr, and visibility is refreshed
                // so the cleared state takes effect.
                if (item is IStillPicture)
                {
                    ((IStillPicture)item).IsPeopleItem = false;
                    ((IStillPicture)item).IsSmileItem = false;                    
                }
                if (item is IAnimation)
                {
                    ((IAnimation)item).IsPeopleItem = false;
                    ((IAnimation)item).IsSoundItem = false;
                    ((IAnimation)item).IsSmileItem = false;
                }

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// 「ブレ、ボケを除くを行わない」に変更された
        /// </summary>
        internal static void FilterToBadshotChanged(MaterialAdvanceCollection collection)
        {
            for (int i = 0; i < collection.Count; ++i)
            {
                // None of the flag checks here read this setting, so each item only refreshes its
                // visibility.
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        /// <summary>
        /// 「笑顔付き動画を優先して表示する」に変更された
        /// </summary>
        internal static void FilterToSmileChanged(MaterialAdvanceCollection collection)
        {
            // Only smile flags are recomputed; people and sound flags keep their current values.
            for (int i = 0; i < collection.Count; ++i)
            {
                IMaterialAdvanceBase item = collection[i] as IMaterialAdvanceBase;

                if (item is IStillPicture)
                {
                    CheckStillSmile((IStillPicture)item);
                }
                if (item is IAnimation)
                {
                    CheckAnimationSmile((IAnimation)item);
                }

                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }


    }
}
