/*
 * Classifies dropped files; Folder is an alias sharing Directory's value, 2.
 */
namespace PbCore
{
    public enum DragDropFileType : int
    {
        UnKnown,
        Material,
        Directory,
        Project,
        Music,
        Folder = Directory
    }
}
