using System.Collections.Generic;
using System.Collections;

namespace PreviewControls
{
    /// <summary>
    /// 画布数据集合接口
    /// </summary>
    public interface ICanvasDataList : IEnumerable<ICanvasData>, IEnumerable
    {

        /// <summary>
        /// [索引]索引器
        /// </summary>
        ICanvasData this[int index] { get;}
        
        /// <summary>
        /// 数量
        /// </summary>
        /// <value>The count.</value>
        int Count { get;}

        /// <summary>
        /// 获得指定类型的数据集合
        /// </summary>
        /// <param name="dataEnum">The data enum.</param>
        ICanvasDataList GetList(CanvasDataEnum dataEnum);

        /// <summary>
        /// 添加方法
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(ICanvasData item);

        /// <summary>
        /// 移除方法
        /// </summary>
        /// <param name="item">The item.</param>
        void Remove(ICanvasData item);

        /// <summary>
        /// 移除[索引]方法
        /// </summary>
        /// <param name="index">The index.</param>
        void RemoveAt(int index);

        /// <summary>
        /// 清空方法
        /// </summary>
        void Clear();
    }
}
