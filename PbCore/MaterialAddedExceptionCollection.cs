/*
 * Holds an observable collection of material-add exceptions and keeps a running count of inserted
 * entries of each kind: Missing, Existed and OverSize. The counters rise in InsertItem, which Add
 * and Insert both reach, and are zeroed in ClearItems. Removing or replacing a single item leaves
 * the counters unchanged.
 */
using System.Collections.ObjectModel;

namespace PbCore
{
    /// <summary>
    /// 素材追加例外のコレクション
    /// </summary>
    public class MaterialAddedExceptionCollection : ObservableCollection<IMaterialAddedException>
    {
        /// <summary>
        /// 因りに存在しない画像を登録時に引っかかった数
        /// </summary>
        private int m_MissingExceptionCount = 0;

        /// <summary>
        /// すでに登録されている画像を登録時に引っかかった数
        /// </summary>
        private int m_ExistedExceptionCount = 0;

        /// <summary>
        /// ファイルサイズが大きすぎるために引っかかった数
        /// </summary>
        private int m_OverSizeExceptionCount = 0;


        /// <summary>
        /// Add, AddRange meyhod calling
        /// </summary>
        protected override void InsertItem( int index, IMaterialAddedException item )
        {
            // A null entry skips the counting but is still stored by the base call below.
            if ( null != item )
            {
                // Each item adds one to at most one counter, chosen by its Option. Any other
                // option value is stored without being counted.
                switch ( item.Option )
                {
                    case MaterialAddedExceptionOption.Missing:
                        m_MissingExceptionCount++;
                        break;

                    case MaterialAddedExceptionOption.Existed:
                        m_ExistedExceptionCount++;
                        break;

                    case MaterialAddedExceptionOption.OverSize:
                        m_OverSizeExceptionCount++;
                        break;

                    default:
                        //そもそも例外処理対象でない
                        break;
                }
            }       

            base.InsertItem( index, item );
        }

        /// <summary>
        /// Clear Collection.
        /// </summary>
        protected override void ClearItems()
        {
            //カウンタ全クリア
            m_ExistedExceptionCount = 0;
            // The counters are zeroed before the base clear raises its Reset notification, so
            // handlers that read the counts at that point already see zero.
            m_MissingExceptionCount = 0;
            m_OverSizeExceptionCount = 0;
             
            base.ClearItems();
        }

        /// <summary>
        /// 実態がないために引っかかった数
        /// </summary>
        public int MissingExceptionCount
        {
            get { return m_MissingExceptionCount; }
        }

        /// <summary>
        /// Existedの例外回数
        /// </summary>
        public int ExistedExceptionCount
        {
            get { return m_ExistedExceptionCount; }
        }

        /// <summary>
        /// OverSizeの例外回数
        /// </summary>
        public int OverSizeExceptionCount
        {
            get { return m_OverSizeExceptionCount; }
        }
    }
}
