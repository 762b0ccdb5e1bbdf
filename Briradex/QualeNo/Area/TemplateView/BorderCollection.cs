/*
 * Observable collection of untyped objects, so adds and removals raise CollectionChanged.
 */
using System;
using System.Collections.ObjectModel;

namespace Briradex.QualeNo.Area.TemplateView {
    class BorderCollection : ObservableCollection<Object> {
        public BorderCollection() : base() {
        }
    }
}
