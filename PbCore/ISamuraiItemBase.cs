using System.Windows;
using System.Windows.Controls;

using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>
    /// ISamuraiItemBase
    /// </summary>
    public interface ISamuraiItemBase : IHelperSamurai, ISamuraiSearchItem
    {
        /// <summary>
        /// 最近使用オンラインチェックを行う
        /// </summary>
        void CheckOnLine();

        /// <summary>
        /// ResetSamuraiItemBase
        /// </summary>
        void ResetSamuraiItemBase();
    }
}
