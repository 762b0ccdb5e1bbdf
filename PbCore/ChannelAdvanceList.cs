/*
 * Defines an abstract read-only observable collection of channel items that is itself a channel
 * item, so one list can appear inside another. Subclasses pass in the backing ObservableCollection
 * and supply ListType. Contents change only through that backing collection, and this wrapper
 * reflects those changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace PbCore
{
    /// <summary>
    /// 再生チャンネルリストアイテムのベースクレス
    /// </summary>
    public abstract class ChannelAdvanceList : ReadOnlyObservableCollection<IChannelAdvance>, IChannelAdvance, IHasChildChannel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="list"></param>
        protected ChannelAdvanceList(ObservableCollection<IChannelAdvance> list)
            : base(list)
        { }

        /// <summary>
        /// リストタイプ
        /// </summary>
        public abstract ChannelListEnum ListType
        {
            get;
        }

        /// <summary>
        /// チャンネル情報
        /// </summary>
        private ChannalEnum m_type = ChannalEnum.APP_AND_MCC;

        /// <summary>
        /// チャンネル情報
        /// </summary>
        public virtual ChannalEnum Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        /// <summary>
        /// チャンネル名
        /// </summary>
        private string m_Name = string.Empty;
        
        /// <summary>
        /// チャンネル名
        /// </summary>
        public virtual string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// 子要素のチャンネル取得用
        /// </summary>
        public virtual ChannelAdvanceList Children
        {
            get
            {
                // Returns the list itself, so a caller walking children through this property gets
                // the same collection it already holds.
                return this;
            }
        }

        private ImageSource m_ImageSource;
        public ImageSource ImageSource
        {
            get { return m_ImageSource; }
            set
            {
                m_ImageSource = value;
                // Raises PropertyChanged on every assignment, even when the new image is the same
                // object as the old one; Type and Name raise no notification.
                OnPropertyChanged(new PropertyChangedEventArgs("ImageSource"));
            }
        }
    }
}
