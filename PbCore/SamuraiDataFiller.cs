/*
 * Adds default ISamuraiData entries to a material's typed lists and later fills each entry's
 * XmlResualt. The fill methods add entries, and each block is guarded by an IsFill... flag, so
 * repeated calls add nothing twice. For items whose State is UPDATED, FillXml walks those lists
 * and passes each entry to FillItemData, which queries item.Item.ObtainProperty with the entry's
 * XPath, formatter parameters and property path. FillXml adds no entries; it only fills entries
 * already present.
 */
using Qualeno.HelperFacade;

namespace PbCore
{
    internal static class SamuraiDataFiller
    {
        internal static void FillData(IMaterialAdvanceBase material)
        {
            if (material != null)
            {
                // Both checks run, so a material implementing both interfaces gets both sets of
                // entries.
                if (material is IStillPicture)
                {
                    FillData((IStillPicture)material);
                }
                if (material is IAnimation)
                {
                    FillData((IAnimation)material);
                }
            }
        }
        internal static void FillSourceData(SourceAdvance source)
        {
            // A source gets a single thumbnail entry with Material_type.NULL.
            if (!source.IsFillThumbnailData)
            {
                source.ThumbnailDataList.Add(SamuraiDataType.Thumbnail, Material_type.NULL);
                source.IsFillThumbnailData = true;
            }
        }
        internal static void FillMelodyData(ISamuraiMelodyItem item)
        {
            if (!item.IsFillMelodyData)
            {
                // Adds a single Melody_Sabi entry with Material_type.NULL.
                item.MelodyDataList.Add(SamuraiDataType.Melody_Sabi, Material_type.NULL);
                item.IsFillMelodyData = true;
            }
        }
        private static void FillData(IStillPicture item)
        {
            // One flag guards all three lists of a still picture, and all three flags are set
            // together afterwards.
            if (!item.IsFillPeopleData)
            {
                item.PeopleDataList.Add(SamuraiDataType.SinglePeople, Material_type.MOVIE);
                item.PeopleDataList.Add(SamuraiDataType.ManyPeople, Material_type.MOVIE);
                item.FailureExtentDataList.Add(SamuraiDataType.FailureExtent, Material_type.MOVIE);
                // The smile entry is built directly instead of through the list's Add, so that its
                // LPropertyPath can be set to the is-exist flag before it is stored.
                ISamuraiData samuraiData = new SamuraiData(SamuraiDataType.Smile, Material_type.MOVIE);
                samuraiData.LPropertyPath = FLAG_PROPERTY_PATH.FLAG_PROPERTY_PATH_IS_EXIST;
                item.SmileDataList.Add(samuraiData);

                item.IsFillPeopleData = true;
                item.IsFillSmileData = true;
                item.IsFillFailureExtentData = true;
            }
        }
        private static void FillData(IAnimation item)
        {
            // Each animation list has its own flag, so an animation that is only partly filled
            // gets just the missing lists.
            if (!item.IsFillPeopleData)
            {
                item.PeopleDataList.Add(SamuraiDataType.SinglePeople, Material_type.ANIMATION);
                item.PeopleDataList.Add(SamuraiDataType.ManyPeople, Material_type.ANIMATION);

                item.IsFillPeopleData = true;
            }
            if (!item.IsFillSoundData)
            {
                item.SoundDataList.Add(SamuraiDataType.Talking, Material_type.ANIMATION);
                item.SoundDataList.Add(SamuraiDataType.Laughing, Material_type.ANIMATION);

                item.IsFillSoundData = true;
            }
            if (!item.IsFillSmileData)
            {                
                ISamuraiData samuraiData = new SamuraiData(SamuraiDataType.Smile, Material_type.ANIMATION);
                samuraiData.LPropertyPath = FLAG_PROPERTY_PATH.FLAG_PROPERTY_PATH_IS_EXIST;
                item.SmileDataList.Add(samuraiData);

                item.IsFillSmileData = true;
            }
            if (!item.IsFillThumbnailData)
            {
                item.ThumbnailDataList.Add(SamuraiDataType.Thumbnail, Material_type.ANIMATION);
                item.IsFillThumbnailData = true;
            }
        }

        internal static void FillXml(IMaterialAdvanceBase material)
        {
            if (material != null)
            {
                if (material is IStillPicture)
                {
                    FillXml((IStillPicture)material);
                }
                if (material is IAnimation)
                {
                    FillXml((IAnimation)material);
                }
            }
        }

        private static void FillXml(IStillPicture item)
        {
            // Items in any other state are not queried and keep whatever XmlResualt they already
            // hold.
            if (item.State == samurai_state.UPDATED)
            {
                EnumerateSamuraiList(item,item.PeopleDataList);
                EnumerateSamuraiList(item, item.FailureExtentDataList);
                EnumerateSamuraiList(item, item.SmileDataList);
            }
        }
        private static void FillXml(IAnimation item)
        {
            if (item.State == samurai_state.UPDATED)
            {
                EnumerateSamuraiList(item, item.PeopleDataList);
                EnumerateSamuraiList(item, item.SoundDataList);                
                EnumerateSamuraiList(item, item.SmileDataList);
            }
        }
        internal static void FillXml(ISamuraiMelodyItem item)
        {
            if (item.State == samurai_state.UPDATED)
            {
                EnumerateSamuraiList(item, item.MelodyDataList);
            }
        }
        private static void EnumerateSamuraiList(ISamuraiItemBase item,ISamuraiDataList list)
        {
            foreach (ISamuraiData data in list)
            {
                FillItemData(item,data);
            }
        }
        internal static void FillItemData(ISamuraiItemBase item, ISamuraiData data)
        {
            // Nothing happens if the item has no underlying Item or if data is null.
            if (item.Item != null && data != null)
            {
                // The formatter's parameters are read for this query and its value list is then
                // cleared, so the next call starts with an empty list.
                data.XmlResualt = item.Item.ObtainProperty(data.XPath, data.Formater.GetXPathParam(), data.LPropertyPath);
                if (data.Formater != null && data.Formater.FormateValueList.Count > 0)
                {
                    data.Formater.FormateValueList.Clear();
                }
            }
        }



    }
}
