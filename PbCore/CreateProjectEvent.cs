/*
 * Declares the callback signature that handlers receive CreateProjectEventArgs through, with no
 * sender.
 */
namespace PbCore
{
    public delegate void CreateProjectEventHandler(CreateProjectEventArgs e);
}
