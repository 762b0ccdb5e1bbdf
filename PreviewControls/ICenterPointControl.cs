using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using PbCore;
using Qualeno.DataSource.ProjectData;

namespace PreviewControls
{
    /// <summary>
    /// 中心点位置管理接口  
    /// </summary>
    public interface ICenterPointControl : IDisposable
    {
        /// <summary>
        /// Gets the current control.
        /// </summary>
        /// <value>The current control.</value>
        Visual CurrentControl { get; }   

        /// <summary>
        /// Gets the movie aspect entry.
        /// </summary>
        /// <value>The movie aspect entry.</value>
        AspectEntry MovieAspectEntry { get; }

        /// <summary>
        /// Gets the material aspect entry.
        /// </summary>
        /// <value>The material aspect entry.</value>
        AspectEntry MaterialAspectEntry { get; }

        /// <summary>
        /// Gets the center point.
        /// </summary>
        /// <value>The center point.</value>
        Point CenterPoint { get; }

        /// <summary>
        /// Gets the size of the material.
        /// </summary>
        /// <value>The size of the material.</value>
        Size MaterialSize { get; }

        /// <summary>
        /// Gets the expansion rate.
        /// </summary>
        /// <value>The expansion rate.</value>
        float ExpansionRate { get; }

        /// <summary>
        /// Gets the focus replace object.
        /// </summary>
        /// <value>The focus replace object.</value>
        IFocusReplaceObject FocusReplaceObject { get; }

        /// <summary>
        /// size改变时的委托
        /// </summary>
        event HookSizeChangedEventHandler SizeChanged;

        /// <summary>
        /// 当鼠标移动时发生的事件
        /// </summary>
        event HookMouseButtonEventHandler MouseMove;

        /// <summary>
        /// 当鼠标左键按下时发生的事件
        /// </summary>
        event HookMouseButtonEventHandler LeftButtonDown;

        /// <summary>
        /// 当鼠标左键松开时发生的事件
        /// </summary>
        event HookMouseButtonEventHandler LeftButtonUp;

        /// <summary>
        /// 聚焦点改变事件
        /// </summary>
        event CenterPointChangedEventHandler CenterPointChanged;

        /// <summary>
        /// 中心点显示状态改变事件
        /// </summary>
        event CenterPointAdornerActivedEventHandle AdornerActived;

        /// <summary>
        /// Changes the material.
        /// </summary>
        /// <param name="material">The material.</param>
        /// <param name="materialActualSize">Actual size of the material.  The size of material.</param>
        /// <param name="movieAspect">换算的电影纵横比</param>
        /// <param name="centerPoint">聚焦点,in 0.0 ~1.0 </param>
        /// <param name="expansionRate">比例油门控制条,in 0.1~2.0 </param>
        void ChangeMaterial(IMaterial material, Size materialActualSize, AspectEntry movieAspect, Point centerPoint, float expansionRate);

        /// <summary>
        /// 改变中心显示画面
        /// </summary>
        /// <param name="isActived">是否激活</param>
        void ChangedAdornerActiveStatus(bool isActived);

        /// <summary>
        /// 捕获鼠标
        /// </summary>
        void CaptureMouse();

        /// <summary>
        /// 释放鼠标钩子
        /// </summary>
        void ReleaseMouseCapture();

        /// <summary>
        /// 设置鼠标样式
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        void SetCursor(string fileName);

        /// <summary>
        /// Sets the mask control.
        /// </summary>
        /// <param name="visual">The visual.</param>
        void SetMaskControl(FrameworkElement visual);

        /// <summary>
        /// Gets the position.
        /// </summary>
        Point GetPosition();

        /// <summary>
        /// Determines whether [is over mask].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is over mask]; otherwise, <c>false</c>.
        /// </returns>
        bool IsOverMask();

        /// <summary>
        /// Shows the tool tip.
        /// </summary>
        void ShowToolTip();

        /// <summary>
        /// Hidens the tool tip.
        /// </summary>
        /// <param name="IsClicked">if set to <c>true</c> [is clicked].</param>
        void HidenToolTip(bool IsClicked);

        /// <summary>
        /// Sets the mask window.
        /// </summary>
        /// <param name="maskWindow">The mask window.</param>
        void SetMaskWindow(Window maskWindow);
    }
}
