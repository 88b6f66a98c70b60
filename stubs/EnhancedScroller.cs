// Stand-in for the EnhancedScroller asset, which no registry serves: it asks its delegate for the
// cells and lays them under itself in order, reusing the cells it set aside. No scrolling, sizing
// or looping.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    public class SmallList<T> { }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        IEnhancedScrollerDelegate _delegate;
        bool reload;
        List<EnhancedScrollerCellView> shown = new List<EnhancedScrollerCellView>(), spare = new List<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate
        {
            get => _delegate;
            set { _delegate = value; reload = true; }
        }

        void Update()
        {
            if (reload)
            {
                reload = false;
                ReloadData();
            }
        }

        public void ReloadData()
        {
            shown.ForEach(cell => cell.gameObject.SetActive(false));
            spare.AddRange(shown);
            shown.Clear();
            int count = _delegate.GetNumberOfCells(this);
            // All cells are requested and sizes never asked for, unlike the asset, which sizes
            // cells and requests only visible ones.
            for (int i = 0; i < count; i++)
            {
                var cell = _delegate.GetCellView(this, i, i);
                cell.transform.SetParent(transform, false);
                cell.gameObject.SetActive(true);
                shown.Add(cell);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // Spare cells match by prefab reference here; the asset matches by cellIdentifier.
            var cell = spare.Find(c => c.prefab == cellPrefab);
            if (cell != null) spare.Remove(cell);
            else
            {
                cell = Instantiate(cellPrefab);
                cell.prefab = cellPrefab;
            }
            return cell;
        }
    }
}
