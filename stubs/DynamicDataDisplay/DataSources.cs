// Stand-in for the DynamicDataDisplay chart library: the observable data source that feeds a
// graph from the model's own collection. Written from the callers in src.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    /// <summary>
    /// What a graph reads from its source: mapped points, and a signal to redraw.
    /// </summary>
    internal interface IPointDataSource
    {
        IEnumerable<Point> GetPoints();
        IEnumerable<CPoint> GetCPoints();
        event EventHandler DataChanged;
    }

    /// <summary>
    /// Wraps a collection (the very instance given) and maps its items to points through the
    /// mapping set last. Graphs redraw on RaiseDataChanged, Clear, a new mapping and any change of
    /// the wrapped collection.
    /// </summary>
    public class ObservableDataSource<T> : IPointDataSource
    {
        private EventHandler _dataChanged;
        private Func<T, Point> _pointMapping;
        private Func<T, CPoint> _cpointMapping;

        public ObservableDataSource()
            : this(new ObservableCollection<T>())
        {
        }

        public ObservableDataSource(ObservableCollection<T> collection)
        {
            Collection = collection;
            collection.CollectionChanged += (s, e) => RaiseDataChanged();
        }

        public ObservableCollection<T> Collection { get; }

        event EventHandler IPointDataSource.DataChanged
        {
            add { _dataChanged += value; }
            remove { _dataChanged -= value; }
        }

        public void SetXYMapping(Func<T, Point> mapping)
        {
            _pointMapping = mapping;
            _cpointMapping = null;
            RaiseDataChanged();
        }

        /// <summary>Maps items to text points (drawn by a MarkerLineGraph).</summary>
        public void SetXYMapping(Func<T, CPoint> mapping)
        {
            _cpointMapping = mapping;
            _pointMapping = null;
            RaiseDataChanged();
        }

        /// <summary>Adds the item to the collection on the given dispatcher, without waiting.</summary>
        public void AppendAsync(Dispatcher dispatcher, T item)
        {
            dispatcher.BeginInvoke(new Action(() => Collection.Add(item)));
        }

        public void RaiseDataChanged()
        {
            _dataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Empties the wrapped collection and redraws.</summary>
        public void Clear()
        {
            Collection.Clear();
            RaiseDataChanged();
        }

        /// <summary>
        /// The items as points: through the point mapping, or a text point's X at Y 0.
        /// </summary>
        IEnumerable<Point> IPointDataSource.GetPoints()
        {
            if (_pointMapping != null)
            {
                return Collection.Select(_pointMapping);
            }
            if (_cpointMapping != null)
            {
                return Collection.Select(i => new Point(_cpointMapping(i).X, 0));
            }
            return Collection.OfType<Point>();
        }

        IEnumerable<CPoint> IPointDataSource.GetCPoints()
        {
            if (_cpointMapping != null)
            {
                return Collection.Select(_cpointMapping);
            }
            return ((IPointDataSource)this).GetPoints().Select(p => new CPoint(p.X, null));
        }
    }
}
