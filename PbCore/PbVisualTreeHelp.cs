/*
 * Recursive searches over the WPF visual tree using VisualTreeHelper. One climbs to the nearest
 * ancestor of a given type, one finds the first descendant of a given type, and one finds an
 * element, or the start object itself, by its Name. Each returns null when the start object is
 * null or nothing matches.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace PbCore
{
    /// <summary>
    /// 该类型提供了一系列的可视化辅助函数
    /// </summary>
    public class PbVisualTreeHelp
    {
        /// <summary>
        /// 查找对象的指定类型的父级
        /// </summary>
        /// <typeparam name="parentControl">指定的类型 </typeparam>
        /// <param name="obj">绑定的对象</param>
        public static parentControl FinVisualParent<parentControl>(DependencyObject obj) where parentControl : DependencyObject
        {
            // The start object itself is never tested; the climb ends when GetParent yields null,
            // which the null check on the recursive call returns as no match.
            if (null == obj)
            {
                return null as parentControl;
            }
            DependencyObject parentItem =
                VisualTreeHelper.GetParent(obj);
            if (null != parentItem && null != parentItem as parentControl)
            {
                return parentItem as parentControl;
            }
            parentControl _parentItem = FinVisualParent<parentControl >(parentItem);
            if (null != _parentItem)
            {
                return _parentItem;
            }
            return null as parentControl;
        }

        /// <summary>
        /// 查找指定对象的子对象
        /// </summary>
        /// <typeparam name="childItem">子对象的类型</typeparam>
        /// <param name="obj">父对象</param>
        public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            if (null == obj)
            {
                return null as childItem;
            }
            // Depth first: each child's whole subtree is searched before the next sibling, so the
            // first match in child order wins, even when a shallower match sits under a later
            // sibling.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject childItemObj = VisualTreeHelper.GetChild(obj, i);
                if (null != childItemObj && null != childItemObj as childItem)
                {
                    return childItemObj as childItem;
                }
                else
                {
                    childItem _childItem = FindVisualChild<childItem>(childItemObj);
                    if (null != _childItem)
                    {
                        return _childItem;
                    }
                }
            }
            return null as childItem;
        }
        /// <summary>
        /// 查找指定的子对象
        /// </summary>
        /// <param name="obj">父级</param>
        /// <param name="name">name</param>
        public static object FindChildElementByName(DependencyObject obj, string name)
        {
            if(null == obj)
                return null;
           
            // Unlike the type searches, this one checks the start object first; the match is a
            // case-sensitive string comparison on the Name property's value.
            object objName = obj.GetValue(FrameworkElement.NameProperty);
            if (null != objName && objName.ToString().Equals(name))
            {
                    return obj;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                object _childItem =  FindChildElementByName(VisualTreeHelper.GetChild(obj, i), name);
                if (null != _childItem)
                {
                    return _childItem;
                }
            }
            return null;
        }
    }
}
