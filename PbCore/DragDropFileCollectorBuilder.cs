using System.Windows;

namespace PbCore
{
    /// <summary>
    /// Makes the collector that reads what is dragged onto a window.
    /// </summary>
    public class DragDropFileCollectorBuilder
    {
        private IDataObject m_Data;

        /// <summary>
        /// A builder for the dragged data.
        /// </summary>
        /// <param name="data">The data of the drag event</param>
        public DragDropFileCollectorBuilder(IDataObject data)
        {
            m_Data = data;
        }

        /// <summary>
        /// The collector of the dragged data.
        /// </summary>
        public IDragDropFileCollector Build()
        {
            IDragDropFileCollector collector = new DragDropFileCollector();
            // The drag data is passed on as given, with no null check, so a null data object
            // reaches the collector unchanged.
            collector.DropData = m_Data;
            return collector;
        }
    }
}
