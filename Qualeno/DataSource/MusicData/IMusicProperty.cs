/*
 * Read-only contract through which implementers report a category type and name.
 */
using System;

namespace Qualeno.DataSource.MusicData
{
    /// <summary>
    /// オブジェクトの情報を取得する
    /// メソッドを定義している。
    /// </summary>
    public interface IMusicProperty
    {
        CategoryType Type { get; }
        string Name { get; }
    }
}
