/// <summary>Vepデータ更新通知インターフェース</summary>
public unsafe interface IVepUpdate
{
    /// <summary>コンテンツ作成時の更新</summary>
    int OnChangeContentCreateUpdate(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList);

    /// <summary>コンテンツ削除時の更新</summary>
    int OnChangeContentDeleteUpdate(char* contentID);

    /// <summary>コンテンツ変更時の更新</summary>
    int OnChangeContentUpdate(char* contentID, int sizeProps, tagCDB_PROPERTY* pPropertyList);
}
