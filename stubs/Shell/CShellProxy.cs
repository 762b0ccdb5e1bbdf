// Stand-in for CShellProxy, the native reader of a music file's shell properties (artist, title, length,
// copy protection) behind CMusicInfo: an opaque type, only its pointer is used (see Module1.Shell.cs).

/// <summary>シェルのプロパティ読み取り</summary>
public struct CShellProxy
{
}
