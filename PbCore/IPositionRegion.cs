/*
 * Defines how long a positioned item lives and the internal contract such an item keeps: its
 * lifetime plus position-changing, position-changed and life-ended events.
 */
using System;


namespace PbCore
{
    /// <summary>
    /// ItemLifetime
    /// </summary>
    public enum ItemLifetime : int
    {
        AfterSourceInitialized,
        AfterClosed,
        Infinite,
        /// <summary>
        /// Default equals AfterSourceInitialized (0); Window and OWNER both equal AfterClosed (1).
        /// </summary>
        Default = AfterSourceInitialized,
        Window = AfterClosed,
        OWNER = AfterClosed
    }

    internal delegate void ItemLifeEndedEventHandler(object sender, EventArgs e);

    internal interface IPositionItem
    {
        ItemLifetime Lifetime
        {
            get;
        }

        event PositionChangingEventHandler PositionChanging;
        event PositionChangedEventHandler PositionChanged;
        event ItemLifeEndedEventHandler ItemLifeEnded;
    }
}
