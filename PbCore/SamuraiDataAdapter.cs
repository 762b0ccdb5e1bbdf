namespace PbCore
{
    /// <summary>
    /// Joins the tray's and storyboard's items to the Samurai content analysis: fills their queries
    /// (SamuraiDataFiller), asks the helper service for the results of an analysed file and sets the items'
    /// analysis status. The results' XML belongs to the analysis, which is not installed here: the helper
    /// analyses no file (no item gets an analysis Item), so no scene or mark is read from a result.
    /// </summary>
    internal static class SamuraiDataAdapter
    {
        #region Methods

        /// <summary>
        /// Fills the material's queries, asks for their results and sets its status from its analysis state
        /// </summary>
        internal static void GetSamuraiData(IMaterialAdvanceBase material)
        {
            // Order matters: the queries must exist before FillXml reads results into them, and
            // the status is set last.
            SamuraiDataFiller.FillData(material);
            SamuraiDataFiller.FillXml(material);
            SumuraiStatusToolTipConverter.SetSamuraiStatus(material);
        }

        /// <summary>
        /// Fills the clip's thumbnail query
        /// </summary>
        internal static void GetSourceSamuraiData(SourceAdvance source)
        {
            SamuraiDataFiller.FillSourceData(source);
        }

        /// <summary>
        /// Fills the song's chorus query and asks for its result
        /// </summary>
        internal static void GetSamuraiMelodyData(ISamuraiMelodyItem item)
        {
            // The query is added before its result is asked for, or FillXml has nothing to fill.
            SamuraiDataFiller.FillMelodyData(item);
            SamuraiDataFiller.FillXml(item);
        }

        /// <summary>
        /// Asks for the chorus of a song file (FadePlayData): the helper service's data item reads the analysis of
        /// its file itself (State, GetSabiItem), so there is no query of the program's to fill for it
        /// </summary>
        internal static void GetSamuraiMelodyData(Qualeno.HelperFacade.DataItemExtend item)
        {
        }

        /// <summary>
        /// Makes sure the item has its thumbnail query
        /// </summary>
        internal static void VerifySamuraiMarkList(ISamuraiThumbnailItem item)
        {
            // The flag stops the query from being added twice, so it must change only together
            // with ThumbnailDataList.
            if (!item.IsFillThumbnailData)
            {
                // The same query that SamuraiDataFiller adds for an animation, so an item filled
                // by either path holds one thumbnail query.
                item.ThumbnailDataList.Add(SamuraiDataType.Thumbnail, Qualeno.HelperFacade.Material_type.ANIMATION);
                item.IsFillThumbnailData = true;
            }
        }

        /// <summary>
        /// Asks the analysis of an analysed item for its marked points
        /// </summary>
        internal static void GetSamuraiMarkList(ISamuraiThumbnailItem item)
        {
            ISamuraiData data = item.ThumbnailDataList[SamuraiDataType.Thumbnail];
            // Nothing is asked for an item without an analysis Item or without a thumbnail query.
            if (null != item.Item && null != data)
            {
                SamuraiDataFiller.FillItemData(item, data);
                SearchMarkList(item);
            }
        }

        /// <summary>
        /// Reads the marked points of the thumbnail query's result into the item's mark list
        /// </summary>
        internal static void SearchMarkList(ISamuraiThumbnailItem item)
        {
            // The result's format belongs to the analysis, which is not installed: no result arrives to be read.
        }

        /// <summary>
        /// Forgets the material's analysis: its queries, scenes, marks and results
        /// </summary>
        internal static void ResetSamuraiData(IMaterialAdvanceBase material)
        {
            // The base part is reset for every material. Each further part is reset only when the
            // material implements that interface, and one material can implement several.
            material.ResetSamuraiItemBase();
            if (material is ISamuraiPeopleItem)
            {
                ((ISamuraiPeopleItem)material).ResetSamuraiPeopleItem();
            }
            if (material is ISamuraiSmileItem)
            {
                ((ISamuraiSmileItem)material).ResetSamuraiSmileItem();
            }
            if (material is ISamuraiSoundItem)
            {
                ((ISamuraiSoundItem)material).ResetSamuraiSoundItem();
            }
            if (material is ISamuraiThumbnailItem)
            {
                ((ISamuraiThumbnailItem)material).ResetSamuraiThumbnailItem();
            }
            if (material is ISamuraiFailureExtentItem)
            {
                ((ISamuraiFailureExtentItem)material).ResetSamuraiFailureExtentItem();
            }
        }

        #endregion
    }
}
