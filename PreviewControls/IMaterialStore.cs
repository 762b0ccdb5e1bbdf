using Qualeno.DataSource.ProjectData;

namespace PreviewControls
{
    /// <summary>
    /// 存储素材信息的接口
    /// </summary>
    public interface IMaterialStore
    {
        /// <summary>
        /// 前一个素材
        /// </summary>
        /// <value>The previous.</value>
        IMaterial Previous { get;}
        
        /// <summary>
        /// 当前使用素材
        /// </summary>
        /// <value>The current.</value>
        IMaterial Current { get;}

        /// <summary>
        /// 设置素材
        /// </summary>
        /// <param name="material">The material.</param>
        void SetMaterial(IMaterial material);
    }
}
