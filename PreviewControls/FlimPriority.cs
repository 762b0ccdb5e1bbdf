namespace PreviewControls
{
    /// <summary>
    /// 胶片滚动条的权重
    /// </summary>
    public enum FlimPriority
    {

        /// <summary>
        /// 空白
        /// </summary>
        None = 0x00000000,

        /// <summary>
        /// 未设置
        /// </summary>
        UnSet =0x00001000,

        /// <summary>
        /// 胶片，图像输出标志
        /// </summary>
        Face_Out = 0x00001001,

        /// <summary>
        /// 胶片，图像输入标志
        /// </summary>
        Face_In = 0x00001004,

        /// <summary>
        /// 声音输出标志
        /// </summary>
        Sound_Out = 0x00001001,

        /// <summary>
        /// 声音输入标志
        /// </summary>
        Sound_In = 0x00001004,

        /// <summary>
        /// 蓝色，图像输入标志
        /// </summary>
        Blue_In = 0x00002004,

        /// <summary>
        /// 蓝色，图像输出标志
        /// </summary>
        Blue_Out = 0x00002001,

        ///<summary>
        /// 蓝色，图像中心位置标志
        /// </summary>
        Blue_Center = 0x00002002,

        /// <summary>
        /// 黄色，图像输入标志
        /// </summary>
        Yellow_In = 0x00003004,

        /// <summary>
        /// 黄色，图像输出标志
        /// </summary>
        Yellow_Out = 0x00003001,

        ///<summary>
        /// 黄色，图像中心位置标志
        /// </summary>
        Yellow_Center = 0x00003002,

        /// <summary>
        /// 红色，图像输入标志
        /// </summary>
        Red_In = 0x00004004,

        /// <summary>
        /// 红色，图像输出标志
        /// </summary>
        Red_Out = 0x00004001,

        /// <summary>
        /// 红色，图像中心位置标志
        /// </summary>
        Red_Center = 0x00004002,

        /// <summary>
        /// 全部，图像输入标志
        /// </summary>
        InAll = 0x00007004,

        /// <summary>
        /// 全部，图像中心位置标志
        /// </summary>
        CenterAll = 0x00007002,

        /// <summary>
        /// 全部，图像输出标志
        /// </summary>
        OutAll = 0x00007001
    }
}
