namespace PbCore
{
	// マテリアル置き換え終了する
	public delegate void MaterialReplaceFinishedEventHandler(MaterialReplaceFinishedEventArgs e);
}
