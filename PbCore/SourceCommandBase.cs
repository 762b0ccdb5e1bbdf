/*
 * Abstract base for material commands that stores a processing option given at construction. The
 * public Option reads through the virtual OptionCore, so a subclass can override what Option
 * reports.
 */
using OptionEnum = PbCore.SourceCommandOption;

namespace PbCore
{
    /// <summary>
    /// 素材を扱うマネージャー基底クラス
    /// </summary>
    public abstract class SourceCommandBase : ManagerCommandBase
    {
        /// <summary>
        /// コマンドに指示する処理区分
        /// </summary>
        private SourceCommandOption m_option;

        /// <summary>
        /// コマンドに指示する処理区分
        /// </summary>
        public SourceCommandOption Option
        {
            get
            {
                return OptionCore;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="option">コマンドに指示する処理区分</param>
        protected SourceCommandBase( SourceCommandOption option )
        {
            // The virtual setter is called from the constructor, so a derived override of
            // OptionCore runs before the derived constructor body.
            OptionCore = option;
        }

        /// <summary>
        /// コマンドに指示する処理区分
        /// </summary>
        protected virtual OptionEnum OptionCore
        {
            get
            { 
                return m_option; 
            }

            set
            {
                m_option = value; 
            }
        }
    }
}
