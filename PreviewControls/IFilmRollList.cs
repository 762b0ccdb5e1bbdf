using System.Collections.Generic;
using System.Collections;

namespace PreviewControls
{
    /// <summary>
    /// 胶片数据集合接口
    /// </summary>
    public interface IFilmRollList : IEnumerable<IFlimRollData>, IEnumerable
    {

        /// <summary>
        /// [索引]索引器
        /// </summary>
        IFlimRollData this[int index] { get;}

        /// <summary>
        /// 数量
        /// </summary>
        /// <value>The count.</value>
        int Count { get;}

        /// <summary>
        /// 获得一个RedIn类型滚动条
        /// </summary>
        /// <value>The red data in.</value>
        IFlimRollData RedDataIn { get;}

        /// <summary>
        /// Gets the red data center.
        /// </summary>
        /// <value>The red data center.</value>
        IFlimRollData RedDataCenter { get;}

        /// <summary>
        /// Gets the red data out.
        /// </summary>
        /// <value>The red data out.</value>
        IFlimRollData RedDataOut { get;}

        /// <summary>
        /// 获得指定优先级的胶片数据集合
        /// </summary>
        /// <param name="priority">The priority.</param>
        IFilmRollList GetList(FlimPriority priority);

        /// <summary>
        /// 获得指定优先级的静态图片集合
        /// </summary>
        /// <param name="dataEnum">The data enum.</param>
        /// <param name="priority">The priority.</param>
        ICanvasDataList GetList(CanvasDataEnum dataEnum, FlimPriority priority);

        /// <summary>
        /// 添加方法
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(IFlimRollData item);

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(ICanvasData item);

        /// <summary>
        /// 移除方法
        /// </summary>
        /// <param name="item">The item.</param>
        void Remove(IFlimRollData item);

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
        /// 插入方法
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        void Insert(int index, IFlimRollData item);

        /// <summary>
        /// 清空方法
        /// </summary>
        void Clear();

        /// <summary>
        /// 清空指定类型的数据
        /// </summary>
        /// <param name="dataEnum">The data enum.</param>
        void Clear(CanvasDataEnum dataEnum);
    }
}
