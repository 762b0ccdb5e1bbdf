/*
 * Defines a pluggable comparison between two materials, returning an integer ordering result.
 */
using System.Windows;
using PbResource;

namespace PbCore
{
    public interface IMaterialComparer
    {
        int Compare(IMaterialAdvanceBase leftMaterial, IMaterialAdvanceBase rightMaterial);
    }
}
