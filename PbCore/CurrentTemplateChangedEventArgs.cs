/*
 * Carries the ITemplate that has become the one currently being edited. The constructor stores it,
 * and the Template property returns it or replaces it. The class does not derive from EventArgs.
 */
using Qualeno.DataSource.TemplateData;

namespace PbCore
{
    /// <summary>
    /// 当前编辑模板发生改变事件的参数类
    /// </summary>
    public class CurrentTemplateChangedEventArgs
    {
        private ITemplate m_Template;

        /// <summary>
        /// CurrentTemplateChangedEventArgs构造函数
        /// </summary>
        /// <param name="template">传入的模板对象</param>
        public CurrentTemplateChangedEventArgs(ITemplate template)
        {
            m_Template = template;
        }

        /// <summary>
        /// 获取或设置模板对象
        /// </summary>
        public ITemplate Template
        {
            get { return m_Template; }
            set { m_Template = value; }
        }
    }
}
