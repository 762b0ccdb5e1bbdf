/*
 * Keeps an observable list of project materials that refuses a second item with the same file name
 * and counts the animations it holds. Inserts and removes keep a parallel pool of file names in
 * step with the items. Animations marked Tail are the exception: they pass straight through
 * without touching the pool or the count. Clearing resets the pool and both counters;
 * ExpandAnimationCount otherwise changes only through its setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using Qualeno.DataSource.ProjectData;


namespace PbCore
{
    public class MaterialAdvanceCollection : ObservableCollection<IMaterialAdvanceBase>
    {

        /// <summary>
        /// Holds the file names of pooled items. CheckMaterialExist searches it, so a name here
        /// blocks any later insert of the same name.
        /// </summary>
        private Collection<string> m_MaterialPool = new Collection<string>();
 

       
        #region events

        /// <summary>
        /// An item whose file name is already pooled is dropped with no error and no change
        /// notification. For non-Tail animations the count is raised before that check.
        /// </summary>
        protected override void InsertItem(int index, IMaterialAdvanceBase item)
        {
            //animation
            if (item is IAnimation)
            {
                // Tail parts are inserted even when their file name is already present.
                if (((IAnimation)item).AnimationExtendType == AnimationExtendType.Tail)
                {
                    //(expand animation)
                    base.InsertItem(index, item);
                    return;
                }
                m_AnimationCount++;
            }

            //add to m_MaterialPool
            if (!CheckMaterialExist(item.Filename))
            {
                m_MaterialPool.Add(item.Filename);
                base.InsertItem(index, item);
                ((ISamuraiSearchItem)item).UpdateFilterVisibility();
            }
        }

        protected override void RemoveItem(int index)
        {
            // Release is called on the item before it leaves the list, Tail parts included.
            IMaterialAdvanceBase materialAdvanBase = base[index];
            if (materialAdvanBase != null)
            {
                materialAdvanBase.Release();
            }
            
            if (base[index] is IAnimation)
            {
                if (((IAnimation)base[index]).AnimationExtendType == AnimationExtendType.Tail)
                {
                    //(expand animation)
                    base.RemoveItem(index);
                    return;                    
                }
                m_AnimationCount--;
            }
            // Removes one occurrence of the name, which frees it for a later insert.
            m_MaterialPool.Remove(base[index].Filename);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            m_MaterialPool.Clear();
            m_AnimationCount = 0;
            m_ExpandAnimationCount = 0;
            base.ClearItems();
        }

        #endregion


        #region public methods
        /// <summary>
        /// Collection.IndexOf uses default string equality, so the match is case-sensitive.
        /// </summary>
        public bool CheckMaterialExist(string fileName)
        {
            // check
            return m_MaterialPool.IndexOf(fileName) >= 0;        
        }
        
        private int m_AnimationCount = 0;
        public int AnimationCount
        {
            get
            {
                return m_AnimationCount;
            }
            set
            {
                m_AnimationCount = value;
            }
        }

        private int m_ExpandAnimationCount = 0;
        public int ExpandAnimationCount
        {
            get
            {
                return m_ExpandAnimationCount;
            }
            set
            {
                m_ExpandAnimationCount = value;
            }
        }
        public IMaterialAdvanceBase FindMaterial(IMaterial material)
        {
            if ((null == material) || String.IsNullOrEmpty(material.Filename))
            {
                return null;
            }
            return FindMaterial(material.Filename);
        }

        /// <summary>
        /// Scans the items themselves rather than the pool and returns the first case-sensitive
        /// match, or null. An item whose Filename is null throws here.
        /// </summary>
        public IMaterialAdvanceBase FindMaterial(string fileName)
        {
            IMaterialAdvanceBase tmpMaterial = null;
            for (int index = 0; index < Count; index++)
            {
                if (this[index].Filename.Equals(fileName))
                {
                    tmpMaterial = this[index];
                    break;
                }
            }
            return tmpMaterial;
        }

    
        /// <summary>
        /// Returns a new list of the Head animations in collection order; Tail parts and other
        /// materials are left out.
        /// </summary>
        public IList<IAnimation> GetAnimationHeaderList()
        {
            IList<IAnimation> animationHeaderList = new List<IAnimation>();
            for (int index = 0; index < Count; index++)
            {
                if (this[index] is IAnimation && ((IAnimation)this[index]).AnimationExtendType == AnimationExtendType.Head)
                {
                    animationHeaderList.Add((IAnimation)this[index]);
                }
            }

            return animationHeaderList;
        }

        #endregion
    }

}
