/*
 * Maps project materials to their extended wrapper objects: stills and animations each get a
 * wrapper, and the tail-extension variant of an animation is built by a separate call.
 */
using System;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// 素材扩展对象工程类
    /// </summary>
    class MaterialAdvanceFactory
    {
        /// <summary>
        /// 创建素材扩展对象
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        internal static MaterialAdvanceBase CreateMaterialAdvance(IMaterial material)
        {
            MaterialAdvanceBase materialAdv = null;

            // Thumbnail and extension stills, and any type not listed, fall through and return
            // null, so callers must check the result.
            switch (material.Type)
            {
                case MaterialType.StillPicture:
                    materialAdv = new StillPicture(material);
                    break;
                case MaterialType.Animation:
                    materialAdv = new Animation(material);
                    break;
                case MaterialType.StillPictureThumbnail:
                    break;
                case MaterialType.StillPictureExtension:
                    break;
            }
            return materialAdv;
        }

        /// <summary>
        /// 创建动画素材对象
        /// </summary>
        /// <param name="material">素材对象</param>
        /// <returns>动画素材对象</returns>
        internal static Animation CreateAnimationExtend(IMaterial material)
        {
            // Builds a wrapper for the same material marked as a Tail extension, which
            // SaveAllPriority later skips because it only stores Normal animations.
            return new Animation(material, AnimationExtendType.Tail);
        }

    }
}
