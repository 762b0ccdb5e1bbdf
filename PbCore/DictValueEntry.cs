using System.Xml;

namespace PbCore
{
    /// <summary>
    /// Dictionaryに登録するKeyとValueセットの構造体
    /// </summary>
    internal struct DictValueEntry
    {
        /// <summary>
        /// キー(重複した場合エラー)
        /// </summary>
        public string KEY;

        /// <summary>
        /// ノード
        /// </summary>
        public XmlNode NODE;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="node">node</param>
        internal DictValueEntry( string key, XmlNode node )
        {
            KEY = key;
            NODE = node;
        }

        /// <summary>
        /// エントリーがEmptyであるかどうか
        /// </summary>
        public bool IsEmpty
        {
            // An entry is empty only when both the key is null or empty and the node is null. An
            // empty key with a node is not empty.
            get { return string.IsNullOrEmpty( KEY ) && null == NODE; }
        }

        /// <summary>
        /// エントリがEmpty
        /// </summary>
        internal static DictValueEntry Empty
        {
            // A new entry is built on every access, and its IsEmpty is always true.
            get { return new DictValueEntry( string.Empty, null ); }
        }
    }
}
