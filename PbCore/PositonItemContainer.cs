/*
 * Keeps WPF windows inside the work area. Register wraps a window and its lifetime in a
 * PositionItem and stores a ForeInWorkArea limit rule for it in a static Hashtable. It also
 * subscribes to the item's events. On PositionChanging the stored rule may force a new top-left
 * point and cancel the move. ItemLifeEnded unsubscribes and drops the entry. Release empties the
 * table and sets it to null, so it has to be the last call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// 限定位置アイテムを管理するクラス。
    /// </summary>
    public static class PositonItemContainer
    {
        /// <summary>
        /// 指定アイテムの位置を指定の位置条件で的に制限する。
        /// </summary>
        /// <param name="window"></param>
        /// <param name="lifeTime"></param>
        public static void Register(Window window, ItemLifetime lifeTime)
        {
            IPositionItem positionItem = new PositionItem(window, lifeTime);

            // The Hashtable indexer returns null for a missing key, so a rule is stored only for
            // new keys; whether two wrappers of one window match depends on PositionItem's
            // equality.
            if (null == m_table[positionItem])
            {
                ILimitPositon limitPositon = LimitPositonFactory.Create(LimitRules.ForeInWorkArea);
                m_table[positionItem] = limitPositon;
            }

            // Handlers are attached on every Register call, even when the key was already present.
            positionItem.PositionChanging += new PositionChangingEventHandler(item_PositionChanging);
            positionItem.ItemLifeEnded += new ItemLifeEndedEventHandler(item_ItemLifeEnded);
        }

        /// <summary>
        /// 位置アイテムがなくなったら、アイテムを格納しているリストから削除して、イベント解除する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void item_ItemLifeEnded(object sender, EventArgs e)
        {
            IPositionItem item = sender as IPositionItem;

            if (null != m_table[item])
            {
                // Removing with new delegate instances works because delegates compare by target
                // and method, and both handlers are static.
                item.PositionChanging -= new PositionChangingEventHandler(item_PositionChanging);
                item.ItemLifeEnded -= new ItemLifeEndedEventHandler(item_ItemLifeEnded);

                m_table.Remove(item);
            }

        }

        /// <summary>
        /// 登録されているアイテムが位置変更するときに、アイテム自体によって、それぞれの処理を実施する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void item_PositionChanging(object sender, PositionChangingEventArgs e)
        {
            IPositionItem item = sender as IPositionItem;
            // Items with no stored rule are left alone.
            ILimitPositon limitPositon = m_table[item] as ILimitPositon;

            if (null != limitPositon)
            {
                Point tempPoint = e.LeftTopPoint;

                // If ForcePosition returns true, the point it may have changed becomes ForcePoint
                // and Cancel is set; if false, Cancel is set false explicitly.
                bool isCancel = limitPositon.ForcePosition(ref tempPoint, e.RightBottomPoint);

                if (isCancel)
                {
                    e.ForcePoint = tempPoint;
                }

                e.Cancel = isCancel;
            }

        }

        /// <summary>
        /// 修了処理
        /// </summary>
        public static void Release()
        {

            m_table.Clear();
            m_table = null;
        }

        //メンバ
        private static Hashtable m_table =  new System.Collections.Hashtable();

    }
}
