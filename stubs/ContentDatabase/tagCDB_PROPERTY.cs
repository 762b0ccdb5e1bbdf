// Stand-in for tagCDB_PROPERTY, the native "Vep" content database's record of one property of a content,
// as the database hands it to IVepUpdate (DataManager).

/// <summary>コンテンツのプロパティ</summary>
public unsafe struct tagCDB_PROPERTY
{
    /// <summary>プロパティID</summary>
    public CDB_PROPID PropertyID;

    /// <summary>文字列の値 (BSTR)</summary>
    public char* bstrVal;

    /// <summary>数値の値</summary>
    public ulong ullVal;
}
